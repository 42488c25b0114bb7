/*
 * Animates a mode button. On Start its text fades in and it rises into place. Each time it is
 * enabled, the saved "Modes Unlocked" count decides whether it is clickable, fully opaque and
 * pulsing, or disabled and dimmed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class PlayPulseTween : MonoBehaviour
{
    public float delay1 = 1.0f;
    public float delay2 = 0.75f;
    /// <summary>
    /// The button unlocks once the saved "Modes Unlocked" value is at least this number.
    /// </summary>
    public int ModeForInteractable;
    // Use this for initialization
    void Start()
    {
        FadeIn();
    }

    void OnEnable()
    {
        Debug.Log("Modes Unlocked" + PlayerPrefs.GetInt("Modes Unlocked", 0));
        // OnEnable runs before the first Start, so the unlock state is set before the intro
        // animation begins.
        if (PlayerPrefs.GetInt("Modes Unlocked", 0) >= ModeForInteractable)
        {
            Next();
            gameObject.GetComponent<Button>().interactable = true;
            gameObject.GetComponent<CanvasGroup>().alpha = 1;
        }
        else
        {
            gameObject.GetComponent<Button>().interactable = false;
            gameObject.GetComponent<CanvasGroup>().alpha = .47f;
        }

    }
    // Update is called once per frame
    void Update()
    {

    }

    void Next()
    {
        // A 0.25 punch on scale lasting 2 seconds, repeated 40 times after delay1. Id 14 lets
        // other code find or kill these tweens by that id.
        transform.DOPunchScale(new Vector3(.25f, .25f, .25f), 2, 1, 1f).SetLoops(40, LoopType.Restart).SetDelay(delay1).SetId(14);
    }

    void FadeIn()
    {
        // From() makes the text fade up from alpha 0 to its current colour over 1 second.
        DOTween.ToAlpha(() => gameObject.GetComponent<TextMeshProUGUI>().color,
                         x => gameObject.GetComponent<TextMeshProUGUI>().color = x, 0f, 1f).From();
        // The button starts at local y -600 and eases up to its placed position over 0.5 seconds
        // after delay2.
        transform.DOLocalMoveY(-600f,.5f).SetEase(Ease.OutCubic).From().SetDelay(delay2);
    }
}
