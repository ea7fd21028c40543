/*
 * Extension methods that change how UI Image, RawImage and Text graphics are shown. Each one first
 * calls DOComplete, which jumps any running DOTween tween on that graphic to its end, so the new
 * change starts from a settled value. Show and Hide tween alpha over one second and return the
 * tweener for chaining. Visiable and InVisiable set alpha at once. The overloads that take
 * raycastTarget also switch whether the graphic receives pointer events. SetText fetches a
 * localized string keyed by the integer value of a TextID.
 */
using DG.Tweening;
using UnityEngine.UI;

public static class Extension {

    public static void SetText(this Text text, TextID textId) {
        // The key is the enum's integer written as a decimal string; for example, a TextID with
        // value 12 looks up "12".
        text.text = LanguageManager.Instance.GetText(((int)textId).ToString());
    }


    public static Tweener ShowImage(this Image image) {
        // If a Show is still running when Hide is called, the Show is first completed to alpha 1,
        // and the Hide then fades from 1 to 0 over the full second.
        image.DOComplete();
        return image.DOFade(1, 1f);
    }

    public static Tweener HideImage(this Image image) {
        image.DOComplete();
        return image.DOFade(0f, 1f);
    }
    public static Tweener ShowImage(this Image image, bool raycastTarget) {
        image.DOComplete();
        // raycastTarget changes at once rather than when the fade ends, so a fading-out graphic
        // can stop catching clicks straight away.
        image.raycastTarget = raycastTarget;
        return image.DOFade(1, 1f);
    }

    public static Tweener HideImage(this Image image, bool raycastTarget) {
        image.DOComplete();
        image.raycastTarget = raycastTarget;
        return image.DOFade(0f, 1f);
    }
    public static void HideRawImage(this RawImage image) {
        image.DOComplete();
        // The GameObject is deactivated only from the fade's completion callback, not at the start
        // of the fade.
        image.DOFade(0f, 1f).OnComplete(() => { image.gameObject.SetActive(false); });
    }

    public static void InVisiable(this Image image) {
        image.DOComplete();
        // Color is a struct, so it is copied, changed and assigned back; only alpha changes and
        // RGB stays as it was.
        var color = image.color;
        color.a = 0f;
        image.color = color;
    }

    public static void InVisiable(this Image image, bool raycastTarget) {
        image.DOComplete();
        var color = image.color;
        color.a = 0f;
        image.color = color;
        image.raycastTarget = raycastTarget;
    }

    public static void Visiable(this Image image) {
        image.DOComplete();
        var color = image.color;
        color.a = 1f;
        image.color = color;
    }

    public static void Visiable(this Image image, bool raycastTarget) {
        image.DOComplete();
        var color = image.color;
        color.a = 1f;
        image.color = color;
        image.raycastTarget = raycastTarget;
    }

    public static Tweener PasswordRight(this Text text) {
        text.DOComplete();
        // Replaces the text with a check mark over half a second; the rich-text flag is on and all
        // scramble characters are used.
        return text.DOText("✓", 0.5f, true, ScrambleMode.All);
    }
    public static Tweener HideText(this Text text) {
        text.DOComplete();
        return text.DOFade(0, 1f);
    }

    public static Tweener ShowText(this Text text) {
        text.DOComplete();
        return text.DOFade(1, 1f);
    }
    public static Tweener HideText(this Text text, bool raycastTarget) {
        text.DOComplete();
        text.raycastTarget = raycastTarget;
        return text.DOFade(0, 1f);
    }

    public static Tweener ShowText(this Text text, bool raycastTarget) {
        text.DOComplete();
        text.raycastTarget = raycastTarget;
        return text.DOFade(1, 1f);
    }

    public static void InVisiable(this Text text) {
        text.DOComplete();
        var color = text.color;
        color.a = 0f;
        text.color = color;
    }

    public static void Visiable(this Text text) {
        text.DOComplete();
        var color = text.color;
        color.a = 1f;
        text.color = color;
    }

    public static void SetActive(this Image image, bool value) {
        // These act on the whole GameObject, so its children are affected too, not just the
        // graphic.
        image.gameObject.SetActive(value);
    }

    public static void SetActive(this Text text, bool value) {
        text.gameObject.SetActive(value);
    }
}
