/*
 * Offers a revive. ShowUI resets a five-second counter and plays the start animation, and
 * UIShowComplete starts a countdown that ticks once per second and cancels at zero. Play stops the
 * countdown and the music and shows a video ad. A finished video reports success to
 * GameController, a skipped or failed one reports failure, and music resumes in every case. Cancel
 * reports failure directly.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ReviveUI : MonoBehaviour
{
    [SerializeField]
    private Button m_BtnCancel;
    [SerializeField]
    private Button m_BtnPlay;
    [SerializeField]
    private Text m_TextCountdown;

    private GameObject m_GameObject;
    private Animator m_Animator;
    private int m_Time = 5;

    private void Start()
    {
        // Same lazy lookup as ShowUI, so whichever runs first caches the object and its Animator.
        if (m_GameObject == null)
        {
            m_GameObject = gameObject;
            m_Animator = m_GameObject.GetComponent<Animator>();
        }

        m_BtnCancel.onClick.AddListener(() =>
        {
            this.OnClickBtnCancel();
        });
        m_BtnPlay.onClick.AddListener(() =>
        {
            this.OnClickBtnPlay();
        });
    }

    public bool AdAvailable()
    {
        return AdManager.Instance.IsVideoReady();
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                UnitySingleton<GameController>.Instance.ReviveCallback(true);
                break;
            case ShowResult.Skipped:
                UnitySingleton<GameController>.Instance.ReviveCallback(false);
                break;
            case ShowResult.Failed:
                UnitySingleton<GameController>.Instance.ReviveCallback(false);
                break;
        }
        UnitySingleton<GameSound>.Instance.PlayMusic();
    }

    private void OnClickBtnCancel()
    {
        // Stops the repeating timer so Countdown can't report failure a second time.
        CancelInvoke("Countdown");
        UnitySingleton<GameController>.Instance.ReviveCallback(false);
    }

    public void OnClickBtnPlay()
    {
        CancelInvoke("Countdown");
        m_GameObject.SetActive(false);
        UnitySingleton<GameSound>.Instance.StopMusic();
        AdManager.Instance.ShowAdVideo(new ShowOptions() { resultCallback = HandleShowResult });
    }

    public void ShowUI()
    {
        if (m_GameObject == null)
        {
            m_GameObject = gameObject;
            m_Animator = m_GameObject.GetComponent<Animator>();
        }

        m_GameObject.SetActive(true);
        m_Time = 5;
        m_TextCountdown.text = "" + m_Time;
        m_Animator.Play("ReviveUI_start", -1, 0f);
    }

    public void HideUI()
    {
        m_GameObject.SetActive(false);
    }

    private void Countdown()
    {
        m_Time--;
        m_TextCountdown.text = "" + m_Time;
        // Starting from 5, five ticks reach 0 after about five seconds, and the result is the same
        // as pressing cancel.
        if (m_Time <= 0)
        {
            OnClickBtnCancel();
        }
    }

    public void UIShowComplete()
    {
        // The guard prevents a second InvokeRepeating, which would make the count drop twice per
        // second; the timer doesn't run until this public method is called.
        if (!IsInvoking("Countdown"))
        {
            InvokeRepeating("Countdown", 1, 1);
        }
    }
}
