// Stand-in for DOTween's shortcuts (DG.Tweening): the DO... tweens src/ starts on Transform, Graphic (Text, Image), CanvasGroup and Material.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// The fixed seed makes every run shake the same way, where DOTween's shakes vary from run
        /// to run.
        /// </summary>
        static readonly System.Random random = new System.Random(1234);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(t, duration, () => t.position, v => t.position = v, s => endValue, Lerp.Vector);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(t, duration, () => t.localPosition, v => t.localPosition = v, s => endValue, Lerp.Vector);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return new ValueTweener<float>(t, duration, () => t.localPosition.x, v =>
            {
                Vector3 p = t.localPosition;
                t.localPosition = new Vector3(v, p.y, p.z);
            }, s => endValue, Lerp.Float);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return new ValueTweener<float>(t, duration, () => t.localPosition.y, v =>
            {
                Vector3 p = t.localPosition;
                t.localPosition = new Vector3(p.x, v, p.z);
            }, s => endValue, Lerp.Float);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(t, duration, () => t.localScale, v => t.localScale = v, s => endValue, Lerp.Vector);
        }

        // The euler angles run straight from the current ones to endValue (FastBeyond360 keeps whole turns).
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
        {
            // The mode argument is ignored. The euler angles are lerped straight to endValue
            // whatever mode is passed.
            return new ValueTweener<Vector3>(t, duration, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), s => endValue, Lerp.Vector);
        }

        public static Tweener DOBlendableRotateBy(this Transform t, Vector3 byValue, float duration)
        {
            return new BlendRotateTweener(t, byValue, duration);
        }

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return new OffsetTweener(t, duration, () => t.localScale, v => t.localScale = v, Punch(punch, vibrato, elasticity));
        }

        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return new OffsetTweener(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, Punch(punch, vibrato, elasticity));
        }

        // A float strength shakes in the x-y plane.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato = 10, float randomness = 90f, bool snapping = false)
        {
            return DOShakePosition(t, duration, new Vector3(strength, strength, 0f), vibrato, randomness, snapping);
        }

        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false)
        {
            Action<Vector3> set = v => t.localPosition = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
            return new OffsetTweener(t, duration, () => t.localPosition, set, Shake(strength, Mathf.Max(2, Mathf.RoundToInt(vibrato * duration)), randomness));
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            return new ValueTweener<Color>(g, duration, () => g.color, v => g.color = v, s => endValue, Lerp.Colour);
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return new ValueTweener<Color>(g, duration, () => g.color, v => g.color = v, s => new Color(s.r, s.g, s.b, endValue), Lerp.Colour);
        }

        public static Tweener DOFade(this CanvasGroup cg, float endValue, float duration)
        {
            return new ValueTweener<float>(cg, duration, () => cg.alpha, v => cg.alpha = v, s => endValue, Lerp.Float);
        }

        public static Tweener DOColor(this Material m, Color endValue, string property, float duration)
        {
            return new ValueTweener<Color>(m, duration, () => m.GetColor(property), v => m.SetColor(property, v), s => endValue, Lerp.Colour);
        }

        // Swings vibrato times out along punch and back, dying away; the swings against it are scaled by elasticity.
        static Func<float, Vector3> Punch(Vector3 punch, int vibrato, float elasticity)
        {
            int halves = 2 * Mathf.Max(1, vibrato);
            return p =>
            {
                float s = Mathf.Sin(Mathf.PI * halves * p) * (1f - p);
                if (s < 0f) s *= Mathf.Clamp01(elasticity);
                return punch * s;
            };
        }

        // Jumps between points, each roughly opposite the last (give or take randomness degrees), shrinking to nothing at the end.
        static Func<float, Vector3> Shake(Vector3 strength, int count, float randomness)
        {
            var points = new Vector3[count + 1];
            float angle = (float)(random.NextDouble() * 360.0);
            for (int i = 1; i < count; i++)
            {
                float fade = 1f - (float)i / count;
                float rad = angle * Mathf.PI / 180f;
                float z = (float)(random.NextDouble() * 2.0 - 1.0);
                points[i] = new Vector3(Mathf.Cos(rad) * strength.x, Mathf.Sin(rad) * strength.y, z * strength.z) * fade;
                angle += 180f + (float)((random.NextDouble() * 2.0 - 1.0) * randomness);
            }
            return p =>
            {
                float at = Mathf.Clamp01(p) * count;
                int i = Mathf.Min(count - 1, Mathf.FloorToInt(at));
                return Lerp.Vector(points[i], points[i + 1], at - i);
            };
        }
    }
}
