/*
 * Drives the player through a jump-and-land loop on floating boxes. Update detects the top of a
 * jump and reacts to held Fire1. Jump launches the rigidbody along the current floater's tilt and
 * disables that floater's edge collider, and Update re-enables it once the player falls.
 * OnCollisionEnter2D passes a falling Box contact to DoCollisionStart, which classifies the
 * landing and, unless it is a border contact, calls DoCollisionEnd to pin the player onto the
 * floater, score the jump and count the step. Water, fish, bird and death triggers route through
 * DieBegin, which waits on the revive UI or runs the death sequence at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using SgLib;
public class Player : MonoBehaviour
{
	/// <summary>
	/// Receives true when the player chose to revive and false when the death sequence should play;
	/// DieBegin calls it at once with false when no revive is possible.
	/// </summary>
	public delegate void DieCallback(bool revival);
	[SerializeField]
	private float m_JumpForce = 6f;
	[SerializeField]
	private Vector2 m_JumpForceScale = new Vector2(1,1);
	[SerializeField]
	private GameObject m_Temp;
	[SerializeField]
	private float m_StayOnFloaterRate = 2f;
	[SerializeField]
	private float m_FixStayOnFloaterRate = 1f;

	[SerializeField]
	private int m_HideGuideLineScore = 10;

	/// <summary>
	/// Number of landings during which the guide line stays shown; with the default 3,
	/// HaveGuideLine is true for steps 0, 1 and 2.
	/// </summary>
	[SerializeField]
	private int m_HideGuideLineStep = 3;

	private Transform m_PlayerTransform;
	private Rigidbody2D m_Rigidbody;
	private Adsorb m_Adsorb;
	private Animator m_PlayerAnimator;

	private bool m_Jumped = false;
	private bool m_Fall = false;
	private bool m_OnGround = false;
	/// <summary>
	/// Floater the player is settled on; set in DoCollisionEnd, cleared by DieBegin and Clear, and
	/// read for jump gating and score distance.
	/// </summary>
	private GameObject m_Floater;
	private GameController m_GameController;
	private Vector2 m_PlayerSize = Vector2.zero;
	/// <summary>
	/// Counts landings on new floaters since Clear; compared against m_HideGuideLineStep.
	/// </summary>
	private int m_JumpStep = 0;
	private Vector2 m_CollisionStartPosition = Vector2.zero;
	private bool m_CollisionSign = false;
	private bool m_Died = false;
	private GuideLine m_GuideLine = null;
	private bool m_JumpAble = true;
	private CollideCheck.StayType m_StayType;

	/// <summary>
	/// Adjustment from the last partial landing, or 0 when none is applied; fed to the animator's
	/// FixPosition.
	/// </summary>
	private float m_FixStayPosition = 0f;

	private PlayerTurn m_PlayerTurn;

	private Camera2DFollow m_Camera2DFollow;

	/// <summary>
	/// Last floater hit while falling, even at its border; Jump resets it to null, and DieBegin
	/// restores it when it differs from the settled floater.
	/// </summary>
	private GameObject m_TouchFloater = null;

	public DieCallback dieCallback;

	[SerializeField]
	private Vector3 m_FootOffset = new Vector3(0,-0.275f,0);

	private void Awake()
	{
		m_PlayerTransform = GetComponent<Transform>();
		m_Rigidbody = GetComponent<Rigidbody2D>();
		m_Adsorb = GetComponent<Adsorb>();
		m_GuideLine = GetComponent<GuideLine>();
		m_PlayerAnimator = GetComponentInChildren<Animator>();
		m_PlayerSize = GetComponentInChildren<SpriteRenderer>().sprite.bounds.size;
		m_PlayerTurn = GetComponentInChildren<PlayerTurn>();
		m_GameController = UnitySingleton<GameController>.Instance;
		m_Camera2DFollow = m_GameController.camera.GetComponent<Camera2DFollow>();
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Nothing runs while the engine is paused, input included, so the revive UI and the guide
		// pause both block jumping.
		if (GameEngine.instance.pause) {
			return;
		}
		// A rising jump becomes a fall once vertical speed drops below -0.1; the floater's edge
		// collider, disabled in Jump so the player can leave it, is re-enabled here so the player
		// can land back on it.
		if (m_Jumped && !m_OnGround && !m_Fall) {
			if (m_Rigidbody.velocity.y < -0.1f) {
				m_Fall = true;
				if (m_Floater) {
					Debuger.Log("collide enable");
					m_Floater.GetComponentInChildren<EdgeCollider2D>().enabled = true;
				}
			}
		}
		if (Input.GetButton("Fire1")) {
			// Holding Fire1 is enough; CanJump stops repeats because m_Jumped stays true until a
			// landing. Presses over UI elements are ignored.
			if (CanJump() && !EventSystem.current.IsPointerOverGameObject()) {
				Jump();
			}
		}
	}

	public bool CanJump()
	{
		// Needs the external jumpAble flag, a living player that is not mid-jump, and, when
		// standing on a floater, its Shake component's consent.
		return (m_JumpAble) && !m_Died && !m_Jumped && (m_Floater == null || m_Floater.GetComponent<Shake>().Jumpable());
	}

	public void Jump()
	{
		// The direction comes from the tilt of the transform attached in DoCollisionStart.
		Vector3 eulerAngles = m_Adsorb.targetTransform.eulerAngles;
		Jump(eulerAngles);
	}

	public void Jump(Vector3 eulerAngles,bool fixAngle = true)
	{
		// The guide line stops tracking during the flight; DoCollisionEnd resumes or removes it.
		if (HaveGuideLine()) {
			m_GuideLine.updateEnable = false;
		}
		m_Jumped = true;
		m_Fall = false;
		m_OnGround = false;
		m_Adsorb.enable = false;
		// Normal gravity and a dynamic body are restored for the flight, undoing the kinematic,
		// gravity-12 landing state.
		m_Rigidbody.gravityScale = 1.0f;
		m_Rigidbody.isKinematic = false;

		m_PlayerAnimator.SetTrigger("Jump");

		m_TouchFloater = null;

		// The tilt is turned 90 degrees to point away from the surface, and Abs on the sine keeps
		// the vertical push upward. Example with force 6 and scale (1,1): z = 330 gives 420, that
		// is 60 degrees, so force (3, 5.2) to the right; z = 30 gives 120 degrees and (-3, 5.2) to
		// the left; z = 0 gives (0, 6).
		float angle = Mathf.Deg2Rad * (eulerAngles.z + 90);
		float forceX = Mathf.Cos(angle) * m_JumpForce * m_JumpForceScale.x;
		float forceY = Mathf.Abs(Mathf.Sin(angle)) * m_JumpForce * m_JumpForceScale.y;
		Vector2 jumpForce = new Vector2(forceX,forceY);
		Debuger.Log("jump force:" + forceX + "," + forceY + "," + Time.frameCount);
		m_Rigidbody.AddForce(jumpForce,	ForceMode2D.Impulse);
		
		if (fixAngle) {
			// e keeps the full tilt before z is zeroed, so the body stands upright while the
			// animator child shows the launch angle.
			Vector3 e = eulerAngles;
			eulerAngles.z = 0;
			m_PlayerTransform.eulerAngles = eulerAngles;
			
			m_PlayerAnimator.transform.eulerAngles = e;
		}

		// The floater left behind is marked empty, its sound paused, its jump-out reaction started
		// and a splash played at water level below it.
		if (m_Floater) {
			m_Floater.GetComponent<Box>().playerOn = false;
			m_Floater.GetComponent<Shake>().PauseSound();
			m_Floater.GetComponent<Shake>().StartJumpOut();
			m_Floater.GetComponentInChildren<EdgeCollider2D>().enabled = false;
			Vector3 p = m_Floater.transform.position;
			p.y = UnitySingleton<WorldEffect>.Instance.WaterLevel;
			UnitySingleton<WorldEffect>.Instance.PlaySplash2(p);
		}
	}

	/// <summary>
	/// Returns how many box indexes the jump covered; with no previous box, the new box's own index
	/// is used.
	/// </summary>
	private int GetJumpDistance(GameObject lastBox,GameObject nowBox)
	{
		int v = 0;
		if (lastBox == null)
		{
			v = nowBox.GetComponent<Box>().index;
		}
		else
		{
			v = nowBox.GetComponent<Box>().index - lastBox.GetComponent<Box>().index;
		}
		return v;
	}


	/// <summary>
	/// Score is 1 for a one-box jump and 2 to the power of the distance otherwise, plus 1 for a
	/// Full landing. Example: distance 3 with a Full landing gives 8 + 1 = 9; distance 1 with a
	/// Part landing gives 1.
	/// </summary>
	private void CalacScore(int distance)
	{
		int v = 0;
		if (distance == 1) {
			v = 1;
		} else {
			v = Mathf.RoundToInt(Mathf.Pow(2f,distance));
		}

		v += (m_StayType == CollideCheck.StayType.Full ? 1 : 0);
		m_GameController.AddGameScore(v);
	}

	private void DoCollisionStart(Collision2D coll)
	{
		// Gravity becomes 12 for the contact; it stays in effect when a border contact leaves the
		// body dynamic.
		m_OnGround = true;
		m_Fall = false;
		m_Rigidbody.gravityScale = 12f;
		Box b = coll.gameObject.GetComponentInParent<Box>();
		GameObject floater = b.gameObject;
		Vector3 footPos = GetFootPosition();
		
		// A different floater stops the old one's waggle, is activated by the platform at the foot
		// point and splashes; landing on the same one resumes its sound and, while the controller
		// flag is still false, awards 1 gold with a tip above the player.
		if (m_Floater != floater) {

			if (m_Floater != null) {
				m_Floater.GetComponentInChildren<AnimWaggle>().Stop();
			}
			m_GameController.platform.ActiveFloter(floater,footPos);

			Vector3 splashPos = floater.transform.position;
			splashPos.y = UnitySingleton<WorldEffect>.Instance.WaterLevel;
			UnitySingleton<WorldEffect>.Instance.PlaySplash2(splashPos);
		} else {
			m_Floater.GetComponent<Shake>().ResumeSound();
			if (!m_GameController.jumpOnSameFloaterAgain) {
				m_GameController.jumpOnSameFloaterAgain = true;
				m_GameController.AddGameGold(1);
				m_GameController.ShowExtGoldTip(1,m_PlayerTransform.position + new Vector3(0,1f,0),1f,true);
			}
		}
		// StayOnFloater reads this Adsorb target right after, so the assignment must come first.
		m_Adsorb.targetTransform = coll.gameObject.GetComponent<Transform>();
		Debuger.Log("contacts:" + coll.contacts.Length);
		m_StayType = StayOnFloater(coll.contacts[0].point,floater,footPos);
		// Any result other than Border settles the player now; a Border contact leaves the body
		// dynamic and m_Jumped set.
		if (m_StayType != CollideCheck.StayType.Border) {
			Debuger.Log("************OnFloater");
			b.playerOn = true;
			m_CollisionSign = false;
			DoCollisionEnd(coll);
		}

		// m_FixStayPosition is rewritten only on Part results, so this check uses the value
		// StayOnFloater just stored.
		if (m_StayType == CollideCheck.StayType.Part && m_FixStayPosition != 0) {
			Debuger.Log("**************do Adjustment:" + m_FixStayPosition);
			m_PlayerAnimator.SetTrigger("Adjustment");
			m_PlayerAnimator.SetFloat("FixPosition", m_FixStayPosition);
		}
		else {
			m_PlayerAnimator.SetTrigger("Fall");
		}

		m_TouchFloater = floater;

		UnitySingleton<GameSound>.Instance.PlayFallDownFloter();
	}
	
	/// <summary>
	/// Pins the player: the body turns kinematic, the Adsorb range becomes the floater rectangle
	/// centered on it and extended by the foot drop, and the attach point is the feet. Example: a 2
	/// x 1 floater with foot offset y -0.275 gives Rect(-1, -0.5, 2, 1.275).
	/// </summary>
	private void DoCollisionEnd(Collision2D coll)
	{
		m_Jumped = false;
		m_Rigidbody.isKinematic = true;
		Box b = coll.gameObject.GetComponentInParent<Box>();
		
		GameObject floater = b.gameObject;
		
		Vector2 floaterSize = Platform.GetFloaterSize(floater);
		m_Adsorb.range = new Rect(floaterSize * -0.5f,new Vector2(floaterSize.x,floaterSize.y - m_FootOffset.y));
		m_Adsorb.SetWorldAdsorbPosition(GetFootPosition());
		m_Adsorb.enable = true;
		if (m_Floater != floater) {
			// The distance must be taken before m_Floater is overwritten, since it compares the
			// old and new box indexes.
			int jumpDistance = GetJumpDistance(m_Floater,floater);
			m_Floater = floater;


			// The first landing after entering the platform only sets inPlatform; later ones score
			// and make the platform drop the boxes passed over.
			if (!m_GameController.platform.inPlatform) {
				m_GameController.platform.inPlatform = true;
			} else {
				CalacScore(jumpDistance);
				m_GameController.platform.RemoveFront(jumpDistance);
			}
			if (!m_GuideLine.haveElement) {
				m_GuideLine.Play();
			}
			m_GameController.platform.FallToFloter(m_Floater);
			m_JumpStep++;
		}
		// Once m_JumpStep reaches m_HideGuideLineStep, the guide line is disabled and cleared a
		// single time; before that it resumes tracking.
		if (!HaveGuideLine() && m_GuideLine.enabled) {
			m_GuideLine.enabled = false;
			m_GuideLine.Clear();
		}
		else {
			m_GuideLine.updateEnable = true;
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		Debuger.Log("enter:" + coll.gameObject +  Time.frameCount);
		// Box contacts count only while falling, so touches during the rise or while settled do
		// nothing here.
		if (coll.gameObject.tag == "Box") {
			m_CollisionSign = true;
			if (m_Fall) {
				DoCollisionStart(coll);
			}
		} else if (coll.gameObject.tag == "Boat") {
			
		}
	}

	private void OnCollisionExit2D(Collision2D coll)
	{
		Debuger.Log("exit:" + coll.gameObject + Time.frameCount);
		if (coll.gameObject.tag == "Box") {
			m_CollisionSign = false;
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		Debuger.Log("TriggerEnter:" + other + "," + other.gameObject.tag);
		// Deaths are handled once; later triggers are ignored until Revive or Clear reset m_Died.
		if (m_Died) {
			return;
		}
		if (other.gameObject.tag == "Water") {
			UnitySingleton<GameSound>.Instance.PlayFallDownWater();
			// Without a revive: splash, idle pose, water death tip, then game over after 1 second.
			DieBegin((revival) => {
				if (revival) {
					Revive();
				}
				else {
					ShowSplash();
					m_PlayerAnimator.SetTrigger("Idle");
					Singleton<UIManager>.Instance.ShowDieTip(DieType.InWater,m_PlayerTransform.position);
					StartCoroutine(WaitForDieComplete(1f));
				}
			});
		} else if (other.gameObject.tag == "Fish") {
			UnitySingleton<GameSound>.Instance.PlayDie();
			// The trigger sits two levels below the fish object, which is hidden as a whole.
			other.transform.parent.parent.gameObject.SetActive(false);

			DieBegin((revival) => {
				if (revival) {
					Revive();
				}
				else {
					UnitySingleton<WorldEffect>.Instance.PlayImpact(other.gameObject.transform.position,90f);
					m_PlayerAnimator.SetTrigger("Die");
					// A temporary AnimationEventSystem waits for the first animation event,
					// removes itself, then ends the game 0.8 seconds later.
					AnimationEventSystem ae = m_PlayerAnimator.gameObject.AddComponent<AnimationEventSystem>();
					ae.OnAnimationEvent += (ee) => {
						Destroy(ae);
						StartCoroutine(WaitForDieComplete(0.8f));
					};
					Vector3 turnAngle = m_PlayerTransform.eulerAngles;
					turnAngle.z = 0;
					m_PlayerTransform.eulerAngles = turnAngle;

					StartCoroutine(ShowDieTip(0.2f,DieType.HitByFish));
				}
			});
		} else if (other.gameObject.tag == "Bird") {
			// The bird is hidden before the revive choice, so it is gone either way.
			other.gameObject.SetActive(false);

			UnitySingleton<GameSound>.Instance.PlayHit();
			m_PlayerAnimator.SetTrigger("Idle");
			DieBegin((revival) => {
				if (revival) {
					Revive();
				}
				else {
					UnitySingleton<WorldEffect>.Instance.PlayImpact(other.gameObject.transform.position,0f);
					HitFly();
					StartCoroutine(ShowDieTip(0f,DieType.HitByBird));
				}
			});
		} else if (other.gameObject.tag == "Die") {
			// Die-tagged triggers skip the revive prompt and end the game directly.
			UnitySingleton<GameSound>.Instance.PlayDie();
			Die();
		} else if (other.gameObject.tag == "Reward") {
			TakeReward(other.gameObject);
			UnitySingleton<GameSound>.Instance.PlayEatGold();
		}
	}

	/// <summary>
	/// Freezes the player, stops the guide line and camera follow and detaches from the floater.
	/// When the controller allows a revive, the callback is stored in dieCallback for the revive UI
	/// and the engine is paused; otherwise it runs at once with false.
	/// </summary>
	public void DieBegin(DieCallback callback)
	{
		
		m_Jumped = false;
		m_Died = true;
		m_Rigidbody.isKinematic = true;
		m_Adsorb.enable = false;
		if (HaveGuideLine()) {
			m_GuideLine.updateEnable = false;
			m_GuideLine.Clear();
		}
		m_GameController.camera.GetComponent<Camera2DFollow>().enable = false;
		GameObject standFloater = m_Floater;
		if (m_Floater != null) {
			m_Floater.GetComponentInChildren<AnimWaggle>().Stop();
			m_Floater = null;
		}
		
		// A floater hit only at its border never became the settled one; its waggle is stopped and
		// restored, and an exploder box is reset.
		if (m_TouchFloater != null && m_TouchFloater != standFloater) {
			Debug.Log("#disable touch floter:" + m_TouchFloater +Time.frameCount);
			m_TouchFloater.GetComponentInChildren<AnimWaggle>().Stop();
			m_TouchFloater.GetComponent<Waggle>().Restore();
			
			Box b = m_TouchFloater.GetComponent<Box>();
			if (b.type == Box.BoxType.Exploder) {
				m_TouchFloater.GetComponent<Exploder>().Reset();
			}
		}
		
		
		if (m_GameController.Reviveable()) {
			dieCallback = callback;
			Singleton<UIManager>.Instance.reviveUI.ShowUI();
			GameEngine.instance.pause = true;
		}
		else {
			dieCallback = null;
			callback(false);
		}
	}

	/// <summary>
	/// Same freeze as DieBegin without the revive prompt, guide line or floater cleanup; with
	/// useController false, ending the game is left to the caller.
	/// </summary>
	private void Die(bool useController = true)
	{
		m_Jumped = false;
		m_Died = true;
		m_Rigidbody.isKinematic = true;
		m_Adsorb.enable = false;

		if (useController) {
			m_GameController.GameOver();
		}
	}

	/// <summary>
	/// Clears only the death flag and animation; repositioning is left to
	/// GameController.RevivePlayer.
	/// </summary>
	public void Revive()
	{
		m_Died = false;
		m_PlayerAnimator.SetTrigger("Idle");
		m_GameController.RevivePlayer();
	}

	IEnumerator WaitForDieComplete(float delay)
	{
		yield return new WaitForSeconds(delay);
		m_GameController.GameOver();
	}

	public IEnumerator ShowDieTip(float delay,DieType type)
	{
		yield return new WaitForSeconds(delay);

		Singleton<UIManager>.Instance.ShowDieTip(type,m_PlayerTransform.position);
	}

	private void ShowCircle(Vector3 point)
	{
		Instantiate(m_Temp,point,Quaternion.identity);
	}

	private void HitFly()
	{
		// The target is the upper left of the view, at viewport (0.1, 0.8).
		Vector3 destPos = Camera.main.ViewportToWorldPoint(new Vector3(0.1f,0.8f,0));

		m_Camera2DFollow.enable = false;

		m_PlayerAnimator.SetTrigger("Idle");
		m_Rigidbody.isKinematic = true;
		Vector3 sourcePos = m_PlayerTransform.position;
		Vector3[] path = new Vector3[3];
		path[0] = sourcePos;
		path[1] = GeoUtil.GetMiddleVerticalPoint(sourcePos,destPos,0.2f);
		path[2] = destPos;
		// The move takes 2 seconds but the scale to zero ends after 1, and its completion calls
		// OnHitFlyComplete on this object by name, so game over fires while the move is still
		// easing.
		iTween.MoveTo(gameObject,iTween.Hash("path",path,"time",2f,"easetype",iTween.EaseType.easeOutExpo));
		iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y",0f,"time",1f,"easetype",iTween.EaseType.easeOutQuad,"oncomplete","OnHitFlyComplete","oncompletetarget",gameObject));
		m_PlayerAnimator.SetTrigger("Turn");
	}

	private void OnHitFlyComplete()
	{
		UnitySingleton<WorldEffect>.Instance.PlayStar(m_PlayerTransform.position);
		m_GameController.GameOver();
	}

	/// <summary>
	/// Adds the reward's value as gold and hides it; RewardManager later destroys inactive rewards.
	/// </summary>
	private void TakeReward(GameObject go)
	{
		Reward r = go.GetComponent<Reward>();
		m_GameController.AddGameGold(r.value);
		UnitySingleton<WorldEffect>.Instance.PlayGoldDisappear(go.transform.position);
		go.SetActive(false);
	}

	private void ShowSplash()
	{
		Vector3 p = m_PlayerTransform.position;
		p.y = UnitySingleton<WorldEffect>.Instance.WaterLevel;
		UnitySingleton<WorldEffect>.Instance.PlaySplash(p);
	}

	/// <summary>
	/// True for rotations from 30 to 90 or from 270 to 315 degrees, inclusive.
	/// </summary>
	private bool willTurnDown(float rotation)
	{
		return (rotation >= 30 && rotation <= 90) || (rotation >= 270 && rotation <= 315);
	}
	
	private bool HaveGuideLine()
	{
		return m_JumpStep < m_HideGuideLineStep;
	}

	public void StartGuideLine()
	{
		m_GuideLine.Play();
		m_GuideLine.updateEnable = true;
	}

	/// <summary>
	/// Classifies the landing as Full, Part or Border via CollideCheck from the collider size,
	/// floater size, contact and foot points. On Part it stores the adjustment when the edge rate
	/// exceeds m_FixStayOnFloaterRate and 0 otherwise; other results leave m_FixStayPosition
	/// unchanged.
	/// </summary>
	private CollideCheck.StayType StayOnFloater(Vector3 contactPosition,GameObject floater,Vector3 playerFootPosition)
	{
		Vector2 playerSize = GetComponent<BoxCollider2D>().size;
		
		Vector2 floaterSize = Platform.GetFloaterSize(floater);
		Transform gt = m_Adsorb.targetTransform;
		CollideCheck.CheckResult r = CollideCheck.CheckStayOnFloater(
			m_PlayerTransform,playerSize,playerFootPosition,
			gt,floaterSize,contactPosition,
			m_StayOnFloaterRate,m_FixStayOnFloaterRate
		);
		if (r.result == CollideCheck.StayType.Part) {
			Debuger.Log("rate:" + r.edgeRate);
			if (r.edgeRate > m_FixStayOnFloaterRate) {
				m_FixStayPosition = r.adjustment;
			}
			else {
				m_FixStayPosition = 0f;
			}
		}
		
		return r.result;
	}

	private Vector3 GetFootPosition()
	{
		return m_PlayerTransform.position + m_FootOffset;
	}

	/// <summary>
	/// Resets per-round state. m_JumpStep is zeroed before the HaveGuideLine check, so the guide
	/// line is cleared whenever m_HideGuideLineStep is positive.
	/// </summary>
	public void Clear()
	{
		m_Jumped = false;
		m_Floater = null;
		m_JumpStep = 0;
		m_Died = false;
		m_Fall = false;
		m_OnGround = false;
		m_CollisionSign = false;
		m_Adsorb.haveRange = false;
		if (HaveGuideLine()) {
			m_GuideLine.Clear();
		}
	}

	public float jumpForce
	{
		get {
			return this.m_JumpForce;
		}
		set {
			this.m_JumpForce = value;
		}
	}

	/// <summary>
	/// standFloater and Floater expose the same field; only Floater can set it.
	/// </summary>
	public GameObject standFloater
	{
		get {
			return this.m_Floater;
		}
	}
	
	public GameObject Floater {
		get {
			return m_Floater;
		}
		set {
			m_Floater = value;
		}
	}
	
	public Animator playerAnimator {
		get {
			return m_PlayerAnimator;
		}
	}
	
	public Transform playerTransform {
		get {
			return m_PlayerTransform;
		}
	}
	
	public bool jumpAble {
		set {
			m_JumpAble = value;
		}
		get {
			return m_JumpAble;
		}
	}
	
	public Vector3 footOffset {
		get {
			return m_FootOffset;
		}
		set {
			m_FootOffset = value;
		}
	}

}
