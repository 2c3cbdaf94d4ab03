/*
 * Runs the game-over screen. InitValues fills the score, best score and gift countdown from
 * GameData, and Update ticks that countdown down once per second. Navigation buttons store a
 * target SceneType in the animator and fire Leave. The screen switch itself happens in
 * GameOverUILeave when the leave state ends. The gift button shows the gift panel and opens the
 * gift in GameData. GiftAnimEvent then awards random gold on type 1 and hides the panel on type 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverUIController : MonoBehaviour
{
    [SerializeField]
    private GiftPanel m_GiftPanel;
    [SerializeField]
    private Text m_GiftTimeLeftLabel;
    private Animator m_GameOverUIAnimator;
    int m_giftGoldCount;
    /// <summary>
    /// Seconds left on the gift countdown. Zero or less stops Update from ticking.
    /// </summary>
    int m_giftCutdown;

    [SerializeField]
    private Text m_Score;
    [SerializeField]
    private Text m_HighestScore;
    [SerializeField]
    private Text m_NewScore;

    /// <summary>
    /// Time gathered toward the next one-second tick of the gift countdown.
    /// </summary>
    private float m_Elapsed = 0;

    // Use this for initialization
    void Start()
    {
        m_GameOverUIAnimator = GetComponent<Animator>();
        bindBtnEvents();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_giftCutdown > 0)
        {
            m_Elapsed += Time.deltaTime;
            // At most one second is taken per frame, even if more time has built up.
            if (m_Elapsed >= 1)
            {
                m_GiftTimeLeftLabel.text = FormateCutdownTime(--m_giftCutdown);
                // Subtracting one instead of resetting keeps the leftover. For example, 1.02
                // carries 0.02 into the next second, so the countdown does not drift.
                m_Elapsed--;
            }
        }
    }

    void OnDestroy()
    {
        m_GiftPanel.giftBox.GetComponent<GiftOpenHandler>().onAnimEvent.RemoveAllListeners();
    }

    /// <summary>
    /// Wires each listed object name to OnClick. Every name must match an active object, because
    /// GameObject.Find only returns active ones.
    /// </summary>
    private void bindBtnEvents()
    {
        Hashtable objTable = new Hashtable();

        objTable.Add("restartBtn", "Button");
        objTable.Add("topBtn", "Button");
        objTable.Add("homeBtn", "Button");
        objTable.Add("shareBtn", "Button");
        objTable.Add("charactorBtn", "Button");
        objTable.Add("giftBtn", "Button");

        foreach (DictionaryEntry objDE in objTable)
        {
            string objName = objDE.Key as string;
            string objType = objDE.Value as string;
            GameObject btnObj = GameObject.Find(objName);

            if (objType == "Button")
            {
                Button btn = btnObj.GetComponent<Button>();
                btn.onClick.AddListener(() =>
                {
                    OnClick(btnObj);
                });
            }
        }
    }

    private void OnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "restartBtn":
                Debug.Log("Restart");
                // The animator keeps the target screen until the Leave animation finishes and
                // GameOverUILeave acts on it. The other navigation cases below work the same way,
                // and topBtn targets the Shop screen.
                m_GameOverUIAnimator.SetInteger("SceneType", (int)UIDirector.SceneType.Main);
                m_GameOverUIAnimator.SetTrigger("Leave");
                break;
            case "topBtn":
                m_GameOverUIAnimator.SetInteger("SceneType", (int)UIDirector.SceneType.Shop);
                m_GameOverUIAnimator.SetTrigger("Leave");
                break;
            case "homeBtn":
                m_GameOverUIAnimator.SetInteger("SceneType", (int)UIDirector.SceneType.Start);
                m_GameOverUIAnimator.SetTrigger("Leave");
                break;
            case "shareBtn":

                break;
            case "charactorBtn":
                m_GameOverUIAnimator.SetInteger("SceneType", (int)UIDirector.SceneType.Charactor);
                m_GameOverUIAnimator.SetTrigger("Leave");
                break;
            case "giftBtn":
                //show gift
                ShowGiftPanel();
                // The remaining time is read after OpenGift, so the label shows GameData's state
                // after opening. The tick timer restarts from zero.
                GameData.GetInstance().OpenGift();
                m_giftCutdown = GameData.GetInstance().GetOpenGiftLeftTime();
                m_GiftTimeLeftLabel.text = FormateCutdownTime(m_giftCutdown);
                m_Elapsed = 0;
                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }

    }

    /// <summary>
    /// Type 1 reveals and awards the gold. Type 2 hides the count, the panel and the gift box. Any
    /// other value is only logged.
    /// </summary>
    public void GiftAnimEvent(int type)
    {
        //1-show
        //2-close

        switch (type)
        {
            case 1:
                Debug.Log("show");
                // Integer Random.Range excludes its upper bound, so the gift is 10 to 49 gold.
                m_giftGoldCount = Random.Range(10, 50);
                Text goldCountLabel = m_GiftPanel.GetComponent<GiftPanel>().goldCount;
                goldCountLabel.gameObject.SetActive(true);
                goldCountLabel.text = (m_giftGoldCount).ToString();
                // The gold is added to GameData at the moment it is shown.
                GameData.GetInstance().gold += m_giftGoldCount;
                break;
            case 2:
                Debug.Log("close");
                GiftPanel gp = m_GiftPanel.GetComponent<GiftPanel>();
                gp.goldCount.gameObject.SetActive(false);
                m_GiftPanel.gameObject.SetActive(false);
                gp.giftBox.SetActive(false);
                break;
            default:
                Debug.Log("unknown type");
                break;
        }
    }

    public void ShowGiftPanel()
    {
        m_GiftPanel.gameObject.SetActive(true);

    }

    public void HideGiftPanel()
    {
        m_GiftPanel.gameObject.SetActive(false);
    }

    public void InitValues()
    {
        GameData gameData = GameData.GetInstance();
        m_Score.text = gameData.currentScore.ToString();
        m_HighestScore.text = gameData.getHigestScore().ToString();
        // The new-best marker is shown only when GameData reports a new highest score, and hidden
        // otherwise.
        if (gameData.isNewHighest())
        {
            m_NewScore.gameObject.SetActive(true);
        }
        else
        {
            m_NewScore.gameObject.SetActive(false);
        }
        // Reloads the countdown from GameData each time the values are filled. m_Elapsed keeps
        // whatever it held.
        m_giftCutdown = GameData.GetInstance().GetOpenGiftLeftTime();
        m_GiftTimeLeftLabel.text = FormateCutdownTime(m_giftCutdown);
    }

    /// <summary>
    /// Splits seconds into zero-padded hours, minutes and seconds. For example, 3725 gives 1 hour,
    /// 2 minutes and 5 seconds, shown as "01:02:05". Hours above 99 print more digits.
    /// </summary>
    private string FormateCutdownTime(int t)
    {
        int hour = t / 3600;
        t = t % 3600;
        int minute = t / 60;
        t = t % 60;
        return hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + t.ToString("D2");
    }
}
