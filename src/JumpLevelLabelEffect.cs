/*
 * Plays a short fading text intro each time its object is enabled. It finds the Game component on
 * the object tagged "_manager", then runs a coroutine that resets scale, alpha and text. On the
 * first jump it shows "Level N" followed by "JUMP 1", and on any other jump just "JUMP N". It then
 * deactivates its own object, so enabling the object again replays the intro.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class JumpLevelLabelEffect : MonoBehaviour
{
    public Game gamescript;
    public CanvasGroup CG;
    public string text;
    public TextMeshProUGUI tmp;

    // Start is called before the first frame update
    void Start()
    {
    }

    void OnEnable()
    {   
        gamescript = GameObject.FindGameObjectWithTag("_manager").GetComponent<Game>();
        CG = gameObject.GetComponent<CanvasGroup>();
        tmp = gameObject.GetComponent<TextMeshProUGUI>();
        Debug.Log("jumplabeltexteffect on enable");
        // Stopping by the same string name first means a re-enable never leaves two runs driving
        // the label at once.
        StopCoroutine("enable");
        StartCoroutine("enable");
    }

    /// <summary>
    /// The first-jump branch lasts 0.25+0.5+1+0.5+2 = 4.25 s, and any other jump 0.25+0.5+2 = 2.75
    /// s.
    /// </summary>
    IEnumerator enable()
    {
        Reset();
        if (gamescript.JumpNumber == 1)
        {
            CG.alpha = 0f;
            yield return new WaitForSeconds(0.25f);
            tmp.text = "Level " + gamescript.Level.ToString();
            // Id 78 lets Reset finish these scale tweens through DOTween.Complete(78).
            transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutQuad).SetId(78);
            CG.DOFade(1f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            transform.DOScale(Vector3.one * 0.5f, 1f).SetEase(Ease.InCubic).SetId(78);
            CG.DOFade(0f, 1f);
            yield return new WaitForSeconds(1f);
            tmp.text = "JUMP " + gamescript.JumpNumber.ToString();
            transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutQuad).SetId(78);
            CG.DOFade(1f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            transform.DOScale(Vector3.one * 0.5f, 1.5f).SetEase(Ease.InCubic).SetId(78);
            CG.DOFade(0f, 1.5f);
            // The 2 s wait outlasts the 1.5 s fade, so the label is fully transparent before the
            // object is deactivated.
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
            tmp.text = "JUMP " + gamescript.JumpNumber.ToString();
            transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutQuad).SetId(78);
            CG.DOFade(1f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            transform.DOScale(Vector3.one * 0.5f, 1.5f).SetEase(Ease.InCubic).SetId(78);
            CG.DOFade(0f, 1.5f);
            yield return new WaitForSeconds(2f);
        }
        gameObject.SetActive(false);
    }

    void Reset()
    {
        // Completing first snaps leftover tweens to their end values, and the lines after then
        // overwrite scale, alpha and text, so this order must stay.
        DG.Tweening.DOTween.Complete(78);
        // Starting at half scale is what lets each DOScale to Vector3.one grow the label in.
        transform.localScale = Vector3.one * 0.5f;
        CG = gameObject.GetComponent<CanvasGroup>();
        CG.alpha = 0f;
        tmp.text = string.Empty;
    }

    void Disable()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
