/*
 * Base for fading UI panels built on a CanvasGroup. Showing fades alpha to 1 and enables raycasts
 * only in ShowActions, which subclasses override to act once the panel is visible. menuCG is
 * fetched in Start, so calls made before Start find it null.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour
{
    protected CanvasGroup menuCG;

    public float fadeSpeed = 0.2f;

    protected virtual void Start()
    {
        menuCG = GetComponent<CanvasGroup>();
    }

    public virtual void Show()
    {
        // setIgnoreTimeScale keeps the fade running even when Time.timeScale is 0.
        LeanTween.alphaCanvas(menuCG, 1, fadeSpeed).setOnComplete(() => { ShowActions(); }).setIgnoreTimeScale(true);
    }

    public virtual void Hide()
    {
        // Input is cut before the fade starts, so a panel that is fading out can no longer be
        // clicked.
        menuCG.blocksRaycasts = false;
        LeanTween.alphaCanvas(menuCG, 0, fadeSpeed).setIgnoreTimeScale(true);
    }

    public virtual void ShowDelayed(float delay)
    {
        LeanTween.alphaCanvas(menuCG, 1, fadeSpeed).setOnComplete(() => { ShowActions(); }).setIgnoreTimeScale(true).setDelay(delay);
    }

    public virtual void ShowImmediate()
    {
        menuCG.blocksRaycasts = true;
        menuCG.alpha = 1;
    }

    public virtual void HideImmediate()
    {
        menuCG.blocksRaycasts = false;
        menuCG.alpha = 0;
    }

    protected virtual void ShowActions()
    {
        menuCG.blocksRaycasts = true;
    }
}
