/*
 * Shows a floating "+gold" tip: Show sets the text and optional icon, activates the object, and
 * starts a one-second fade-in and upward move by delta. A coroutine then waits one second and
 * calls Hide, which fades the tip out over one second and deactivates it from the fade's
 * completion callback.
 */
using UnityEngine;
using System.Collections;

public class ExtGoldTip : MonoBehaviour {
    [SerializeField]
    private GameObject m_Icon;
    [SerializeField]
    private TextMesh m_Text;

    public ExtGoldTip() {}

    public void Show(int gold, Vector3 pos, float delta, bool haveIcon = false) {
        m_Icon.SetActive(haveIcon);
        m_Text.text = "+" + gold;

        gameObject.SetActive(true);
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 1.0f));
        iTween.MoveBy(gameObject, iTween.Hash("y", delta, "time", 1.0f));
        transform.position = pos;
        StartCoroutine(OnShowExtGoldTipComplete());
    }

    IEnumerator OnShowExtGoldTipComplete() {
        yield return new WaitForSeconds(1.0f);
        Hide();
    }

    public void Hide() {
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 1.0f,
                                              "oncomplete", "OnHideExtGoldTipComplete",
                                              "oncompletetarget", gameObject));
    }

    /// <summary>
    /// iTween calls this by name through oncomplete, so renaming it leaves the tip active after
    /// fading out.
    /// </summary>
    private void OnHideExtGoldTipComplete() {
        gameObject.SetActive(false);
    }
}
