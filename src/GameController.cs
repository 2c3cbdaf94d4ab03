/*
 * The scene's main class. It holds the scene's parts through its fields and runs a play session:
 * home (the main menu with the player on the boat), a run (GameStart: the player jumps from the
 * boat onto the first floater, then the player's taps), death and revive, game over (saved results,
 * achievements, the leaderboard through the game kit, the game-over screen) and restart. Each new
 * run or return home clears the level and generates it anew from the Stage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives a session through two guard flags: m_AtHome makes GameHome reset only once per stay at
/// home, and m_Playing makes GameStart and GameOver each run once per run. ResetWorld is shared by
/// GameHome and GameRestart; it pins the player back onto the boat through Adsorb, clears and
/// regenerates the level, and leaves the camera unfollowed until GameStart. A death is handled
/// through Player.dieCallback, which ReviveCallback takes, clears and invokes, while RevivePlayer
/// counts revives against m_MaxReviveTimes. Results and unlocks are written through
/// LocalDataManager, GameDataManager and GameData.
/// </summary>
public class GameController : UnitySingleton<GameController>
{
	[SerializeField]
	private Camera m_Camera;
	[SerializeField]
	private Stage m_Stage;
	[SerializeField]
	private Platform m_Platform;
	[SerializeField]
	private GameObject m_Player;
	[SerializeField]
	private GameObject m_Boat;
	[SerializeField]
	private BoatFires m_BoatFires;
	[SerializeField]
	private GameObject m_FireManager;
	[SerializeField]
	private GameObject m_Clouds;
	[SerializeField]
	private WaterMove m_WaterMove;
	[SerializeField]
	private DecorationManager m_DecorationManager;
	[SerializeField]
	private ExtGoldTip m_ExtGoldTip;
	[SerializeField]
	private Sprite[] m_CharacterSprites;
	[SerializeField]
	private float m_CameraHomeX = 0f;
	[SerializeField]
	private string m_LeaderboardId = "ToTheLandRank";
	[SerializeField]
	private int m_MaxReviveTimes = 1;

	[SerializeField]
	private MainUI m_MainUI;
	[SerializeField]
	private InGameUI m_InGameUI;
	[SerializeField]
	private PauseGameUI m_PauseGameUI;
	[SerializeField]
	private GameOverUI m_GameOverUI;
	[SerializeField]
	private GoldStoreUI m_GoldStoreUI;
	[SerializeField]
	private CharactorUI m_CharactorUI;
	[SerializeField]
	private FreeGiftUI m_FreeGiftUI;
	[SerializeField]
	private ReviveUI m_ReviveUI;
	[SerializeField]
	private LayerPhoto m_LayerPhoto;
	[SerializeField]
	private GameObject m_DieTip;
	[SerializeField]
	private Button m_BtnScreenshot;
	[SerializeField]
	private GameObject[] m_OlderScreens;

	private Player m_PlayerScript;
	private Rigidbody2D m_PlayerRigidbody;
	private Adsorb m_PlayerAdsorb;
	private Camera2DFollow m_CameraFollow;
	/// <summary>
	/// Taken in Awake before anything moves the player; every reset and restart returns the player
	/// here.
	/// </summary>
	private Vector3 m_PlayerStartPosition;

	private bool m_Playing = false;
	private bool m_AtHome = false;
	private int m_ReviveTimes = 0;
	private bool m_JumpOnSameFloaterAgain = false;

	void Awake()
	{
		m_PlayerScript = m_Player.GetComponent<Player>();
		m_PlayerRigidbody = m_Player.GetComponent<Rigidbody2D>();
		m_PlayerAdsorb = m_Player.GetComponent<Adsorb>();
		m_CameraFollow = m_Camera.GetComponent<Camera2DFollow>();
		m_PlayerStartPosition = m_Player.transform.position;

		// UIManager receives every screen here, so GotoUI can be used from Start onward.
		Singleton<UIManager>.Instance.Init(m_MainUI, m_InGameUI, m_PauseGameUI, m_GameOverUI, m_GoldStoreUI,
			m_CharactorUI, m_FreeGiftUI, m_ReviveUI, m_LayerPhoto, m_DieTip, m_OlderScreens);
		m_BtnScreenshot.onClick.AddListener(() => {
			Singleton<UISound>.Instance.PlayButtonClick();
			Singleton<UIManager>.Instance.GotoUI(EUI.CAPTURE_UI);
		});
	}

	void Start()
	{
		HEGameKit.InitGameKitModel(m_LeaderboardId, OnGameKitReady);
		LocalDataManager data = LocalDataManager.Instance;
		// Achievements start from the saved best score, play count and unlocked characters before
		// any run can change them.
		TTLAchievement.Instance.InitPoints(data.GetBestScore());
		TTLAchievement.Instance.InitTimes(data.GetPlayTimes());
		TTLAchievement.Instance.InitCharacters(UnlockedCharacterCount());
		ApplyCharacter(data.GetSelectedCharacterId());
		StartCoroutine(ShowHome());
	}

	// The level is generated only after the stage's parts have run their Start.
	IEnumerator ShowHome()
	{
		yield return null;
		Singleton<UIManager>.Instance.GotoUI(EUI.MAIN_UI);
	}

	/// <summary>
	/// Maps each leaderboard score, cast to int, to the friend who made it; scores from users not
	/// in the friends table are skipped, and two friends with the same score leave only the last
	/// one seen.
	/// </summary>
	private void OnGameKitReady(bool success)
	{
		Hashtable friends = HEGameKit.GetFriendsData();
		Dictionary<int, HEUserProfile> friendScores = new Dictionary<int, HEUserProfile>();
		foreach (HEScore s in HEGameKit.GetScoresData()) {
			HEUserProfile friend = friends[s.userID] as HEUserProfile;
			if (friend != null) {
				friendScores[(int)s.value] = friend;
			}
		}
		GameDataManager.Instance.friendScores = friendScores;
	}

	private void ResetWorld()
	{
		GameEngine.instance.pause = false;
		m_Playing = false;
		m_ReviveTimes = 0;
		m_JumpOnSameFloaterAgain = false;
		GameDataManager.Instance.Score = 0;

		// The platform is cleared here and regenerated by m_Stage.Generate at the end, so a new
		// level never mixes with the old one.
		m_Platform.Clear();
		m_DecorationManager.Reset();
		m_Platform.dieTipManager.Init();

		// A leftover guide is removed so GameStart can add a fresh one if the guide has still not
		// been completed.
		PlayerGuide guide = m_Player.GetComponent<PlayerGuide>();
		if (guide) {
			Destroy(guide);
		}
		m_Player.SetActive(true);
		m_PlayerScript.Clear();
		m_PlayerScript.jumpAble = false;
		m_PlayerScript.dieCallback = null;
		// Kinematic, so physics does not pull the player while Adsorb holds it on the boat.
		m_PlayerRigidbody.isKinematic = true;
		m_PlayerRigidbody.velocity = Vector2.zero;
		m_Player.transform.position = m_PlayerStartPosition;
		m_Player.transform.eulerAngles = Vector3.zero;
		m_Player.transform.localScale = Vector3.one;
		m_Player.GetComponent<GuideLine>().enabled = true;
		// The target must be set first: SetWorldAdsorbPosition converts the foot position into the
		// target's local space.
		m_PlayerAdsorb.targetTransform = m_Boat.transform;
		// Start position plus footOffset is the foot; Adsorb later subtracts the rotated
		// footOffset, so with zero rotation the player sits exactly at the start position.
		m_PlayerAdsorb.SetWorldAdsorbPosition(m_PlayerStartPosition + m_PlayerScript.footOffset);
		m_PlayerAdsorb.enable = true;
		m_PlayerScript.playerAnimator.Play("Idle", -1, 0f);

		m_CameraFollow.enable = false;
		m_BoatFires.Reset();
		m_Stage.Generate();
	}

	public void GameHome()
	{
		if (m_AtHome) {
			return;
		}
		m_AtHome = true;
		ResetWorld();
		// Only x moves to the home value; y and z keep the camera's current height and depth.
		Vector3 cameraPosition = m_Camera.transform.position;
		cameraPosition.x = m_CameraHomeX;
		m_Camera.transform.position = cameraPosition;
		m_WaterMove.Reset();
	}

	public void GameRestart()
	{
		// Cleared so that a later GameHome resets the world again instead of returning early.
		m_AtHome = false;
		ResetWorld();
		m_CameraFollow.LookAtPosition(m_PlayerStartPosition);
		m_WaterMove.Reset();
		// The run starts when the player's "In" state ends (PlayerIn), or at the latest when the
		// boat's fires are lit again (FireManager).
		m_PlayerScript.playerAnimator.Play("In", -1, 0f);
		Instantiate(m_FireManager);
	}

	public void GameStart()
	{
		if (m_Playing) {
			return;
		}
		m_Playing = true;
		m_AtHome = false;
		Singleton<UIManager>.Instance.GotoUI(EUI.IN_GAME_UI);
		m_CameraFollow.enable = true;

		// The guide is added only while the saved guided flag is false and none is attached yet.
		if (!GameDataManager.Instance.guided && m_Player.GetComponent<PlayerGuide>() == null) {
			m_Player.AddComponent<PlayerGuide>();
		}
		m_PlayerScript.jumpAble = true;
		m_PlayerScript.StartGuideLine();
		JumpToFirstFloater();
	}

	// Jumps from the boat onto the first floater, on the lower of the two arcs that reach it.
	private void JumpToFirstFloater()
	{
		GameObject floater = m_Platform.createdFloaters[0] as GameObject;
		// The first created floater is the next target; subtracting footOffset gives the body
		// position that puts the foot on the floater's edge collider.
		Vector3 target = floater.GetComponentInChildren<EdgeCollider2D>().transform.position - m_PlayerScript.footOffset;
		Vector3 from = m_Player.transform.position;
		float dx = target.x - from.x;
		float dy = target.y - from.y;
		// Launch speed is taken as jumpForce over mass, and g as the positive size of gravity.
		float v = m_PlayerScript.jumpForce / m_PlayerRigidbody.mass;
		float g = -Physics2D.gravity.y;
		// Discriminant of the projectile angle equation tan(a) = (v² ± √d) / (g·dx). Example:
		// v=10, g=10, dx=5, dy=0 gives d = 10000 − 10·250 = 7500.
		float d = v * v * v * v - g * (g * dx * dx + 2 * dy * v * v);
		// The minus root picks the lower arc: with the numbers above, (100 − 86.6)/50 ≈ 0.268, so
		// a ≈ 15°. A negative d means no arc reaches the target, and 45° is used.
		float angle = d < 0 ? 45f : Mathf.Atan((v * v - Mathf.Sqrt(d)) / (g * dx)) * Mathf.Rad2Deg;
		// Jump launches along z+90°, so subtracting 90 turns the elevation into a z rotation; 15°
		// becomes −75°.
		m_PlayerScript.Jump(new Vector3(0, 0, angle - 90f));
	}

	public void GameOver()
	{
		if (!m_Playing) {
			return;
		}
		m_Playing = false;
		LocalDataManager data = LocalDataManager.Instance;
		int currentScore = score;
		// The previous best is read before it is replaced, so IsNewRecord and SetPoints both see
		// the old value.
		float bestScore = data.GetBestScore();
		GameDataManager.Instance.IsNewRecord = currentScore > bestScore;
		if (currentScore > bestScore) {
			GameDataManager.Instance.BestScore = currentScore;
		}
		data.AddPlayTimes();
		GameObject floater = m_Platform.createdFloaters.Count > 0 ? m_Platform.createdFloaters[0] as GameObject : null;
		// The saved position is the index of the first remaining floater, or −1 when none is left.
		data.SetLastDiePosition(floater ? floater.GetComponent<Box>().index : -1);
		TTLAchievement.Instance.SetPoints(currentScore, bestScore);
		TTLAchievement.Instance.SetTimes(data.GetPlayTimes());
		GameData.GetInstance().AddScore(currentScore);

		UnitySingleton<PhotoManager>.Instance.TakeScreenshot();
		Singleton<UIManager>.Instance.GotoUI(EUI.GAME_OVER_UI);
		StartCoroutine(SetGameOverScreenshot());
	}

	IEnumerator SetGameOverScreenshot()
	{
		// The screenshot texture is read two frames after TakeScreenshot; if it is still null, the
		// game-over image is left unchanged.
		yield return null;
		yield return null;
		Texture2D texture = UnitySingleton<PhotoManager>.Instance.screenshotTexture;
		if (texture != null) {
			m_GameOverUI.SetScreenshotImage(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
		}
	}

	public bool Reviveable()
	{
		// Both conditions must hold: fewer revives than m_MaxReviveTimes in this run, and a revive
		// ad the ReviveUI reports as available.
		return m_ReviveTimes < m_MaxReviveTimes && m_ReviveUI.AdAvailable();
	}

	public void ReviveCallback(bool revival)
	{
		m_ReviveUI.HideUI();
		GameEngine.instance.pause = false;
		Player.DieCallback callback = m_PlayerScript.dieCallback;
		// The callback is cleared before it is invoked, so a second ReviveCallback does nothing,
		// and a callback that installs a new dieCallback keeps it.
		m_PlayerScript.dieCallback = null;
		if (callback != null) {
			callback(revival);
		}
	}

	// Puts the player back above the floater it stood on; it lands there again as on a jump in
	// place, which is no bonus jump.
	public void RevivePlayer()
	{
		m_ReviveTimes++;
		GameObject floater = m_Platform.createdFloaters[0] as GameObject;
		// The floater's waggle is restored before its top is read, so the player is placed on the
		// floater's resting pose.
		floater.GetComponentInChildren<AnimWaggle>().Restore();
		Transform top = floater.GetComponentInChildren<EdgeCollider2D>().transform;
		m_Player.transform.position = new Vector3(top.position.x, top.position.y, 0) - m_PlayerScript.footOffset;
		m_Player.transform.eulerAngles = Vector3.zero;
		m_Player.transform.localScale = Vector3.one;
		m_PlayerRigidbody.velocity = Vector2.zero;
		m_PlayerScript.Floater = floater;
		m_JumpOnSameFloaterAgain = true;
		m_CameraFollow.enable = true;
		// Rotation zero launches straight up (JumpVelocity gives cos 90° = 0 sideways), so the
		// player comes down on the same floater.
		m_PlayerScript.Jump(Vector3.zero);
	}

	public void AddGameScore(int value)
	{
		GameDataManager.Instance.Score += value;
		// 4 or more shows the perfect tip and exactly 2 shows the good tip; 1 and 3 add score
		// without a tip.
		if (value >= 4) {
			m_InGameUI.ShowScorePerfectTip();
		} else if (value == 2) {
			m_InGameUI.ShowScoreGoodTip();
		}
	}

	public void AddGameGold(int gold)
	{
		LocalDataManager.Instance.AddGoldCount(gold);
	}

	public void ShowExtGoldTip(int gold, Vector3 position, float delta, bool haveIcon)
	{
		m_ExtGoldTip.Show(gold, position, delta, haveIcon);
	}

	// The ids of the character list end in the character's number, e.g. CubeCharacter03.
	public void ChangeCharacter(string characterID)
	{
		// Only the last two characters are parsed, so ids below 10 need a leading zero, and
		// int.Parse throws if those characters are not digits.
		int id = int.Parse(characterID.Substring(characterID.Length - 2));
		LocalDataManager data = LocalDataManager.Instance;
		if (!data.IsCharacterUnlock(id)) {
			// Price is (id+1)·10, so character 3 costs 40; with too little gold the method returns
			// before the selection changes.
			int price = AppConfig.CharactorPrice(id);
			if (data.GetGoldCount() < price) {
				Debug.Log("Not enough gold for " + characterID + ": " + price);
				return;
			}
			data.AddGoldCount(-price);
			data.UnlockCharacter(id);
			TTLAchievement.Instance.SetCharacters(UnlockedCharacterCount());
		}
		data.SetSelectedCharacterId(id);
		ApplyCharacter(id);
	}

	private void ApplyCharacter(int id)
	{
		// Ids outside the sprite array are ignored, and the current sprite stays.
		if (id >= 0 && id < m_CharacterSprites.Length) {
			m_PlayerScript.playerAnimator.GetComponent<SpriteRenderer>().sprite = m_CharacterSprites[id];
		}
	}

	private int UnlockedCharacterCount()
	{
		int count = 0;
		// 19 matches the number of characters priced by AppConfig.CharactorPrice.
		for (int i = 0; i < 19; i++) {
			if (LocalDataManager.Instance.IsCharacterUnlock(i)) {
				count++;
			}
		}
		return count;
	}

	public void HideBoatAndPlayer()
	{
		m_Boat.SetActive(false);
		m_Player.SetActive(false);
	}

	public void HideClouds()
	{
		m_Clouds.SetActive(false);
	}

	public void ShowBoatAndPlayer()
	{
		m_Boat.SetActive(true);
		m_Player.SetActive(true);
		// Clouds come back here too, which undoes HideClouds as well as HideBoatAndPlayer.
		m_Clouds.SetActive(true);
	}

	public Camera camera {
		get { return m_Camera; }
	}

	public Platform platform {
		get { return m_Platform; }
	}

	public GameObject player {
		get { return m_Player; }
	}

	public int score {
		// The run score is stored as a float and truncated here.
		get { return (int)GameDataManager.Instance.Score; }
	}

	public bool jumpOnSameFloaterAgain {
		get { return m_JumpOnSameFloaterAgain; }
		set { m_JumpOnSameFloaterAgain = value; }
	}
}
