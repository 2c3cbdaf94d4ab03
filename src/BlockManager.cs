/*
 * Spawns jumping fish, attacking whales and birds as obstacles and destroys them once they pass
 * the left side of the camera. Fish and whales are created inactive and wait in m_grounds. When
 * IsInCamera sees one, it is activated and moved to m_actionGrounds, and it is destroyed once
 * IsOutCamera reports it gone. Birds come from a random timer that ArriveFloter starts; each one
 * spawns past the right edge and is listed in m_skies until it leaves the view. Clear destroys
 * everything and stops the timer.
 */
using UnityEngine;
using System.Collections;

public class BlockManager: MonoBehaviour {
	[SerializeField] private int m_CreateGroundStartIndex = 5;
	[SerializeField] private float m_CreateGroundMinDistance = 1.8f;
	[SerializeField] private int m_GroundAppearProbability = 60;

	[SerializeField] private GameObject m_Fish;
	[SerializeField] private GameObject m_Bird;
	[SerializeField] private GameObject m_Whale;
	[SerializeField] private Camera m_Camera;
	[SerializeField] private float m_CreateSkyDurationMin = 6.0f;
	[SerializeField] private float m_CreateSkyDurationMax = 8.0f;
	[SerializeField] private int m_CreateSkyStartIndex = 5;
	[SerializeField] private float m_SkyMinHigh;
	[SerializeField] private float m_SkyMaxHigh = 3.0f;
	[SerializeField] private float m_SkyNoDelayScore = 40;

	/// <summary>
	/// Seconds until the next bird roll, redrawn by StartCreateSky each cycle.
	/// </summary>
	private float m_CreateSkyDuration;
	private bool m_StartCreateSky;
	private Queue m_grounds = new Queue();
	private Queue m_actionGrounds = new Queue();
	private ArrayList m_skies = new ArrayList();
	[SerializeField] private int[] m_FlyAppearIndexs;
	[SerializeField] private float m_AppearRepeatDuration = 3.0f;

	[SerializeField] private int m_AppearWhaleScore = 30;
	[SerializeField] private int m_AppearWhaleProbability = 40;

	private float m_AppearElapsed;
	private bool m_HaveAppear;
	private float m_Elapsed;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (GameEngine.instance.pause) {
			return;
		}
		checkGround ();
		checkSky ();
		// Timed birds run only after ArriveFloter has started the cycle. Each time the timer
		// expires there is one roll for a bird, then a fresh duration is drawn and the timer is
		// zeroed.
		if (m_StartCreateSky) {
			m_Elapsed += Time.deltaTime;
			if (m_Elapsed >= m_CreateSkyDuration) {
				if (HaveTimeTriggerFly()) {
					CreateBird ();
				}
				StartCreateSky ();
			}
		}
	}

	private void StartCreateSky() {
		m_CreateSkyDuration = Random.Range (m_CreateSkyDurationMin, m_CreateSkyDurationMax);
		m_Elapsed = 0.0f;
	}
		
	void checkGround() {
		if (m_grounds.Count > 0 || m_actionGrounds.Count > 0) {
			GameObject block = null;
			// Both queues keep spawn order, so checking only the front and stopping at the first
			// miss holds when blocks are spawned left to right.
			while (m_actionGrounds.Count > 0) {
				block = m_actionGrounds.Peek () as GameObject;
				if (IsOutCamera (block)) {
					m_actionGrounds.Dequeue ();
					Destroy (block);
				} else {
					break;
				}
			}

			while (m_grounds.Count > 0) {
				block = m_grounds.Peek () as GameObject;
				if (IsInCamera (block)) {
					block.SetActive (true);
					m_grounds.Dequeue ();
					m_actionGrounds.Enqueue (block);
				} else {
					break;
				}
			}
		}
	}

	void checkSky() {
		if (m_skies.Count > 0) {
			GameObject obj = null;
			// Walking backwards keeps Remove from shifting an unvisited element into the current
			// slot.
			for(int i = m_skies.Count - 1; i >= 0; --i) {
				obj = m_skies[i] as GameObject;
				if (IsOutCamera (obj)) {
					m_skies.Remove (obj);
					Destroy (obj);
				}
			}
		}
	}

	private bool IsOutCamera(GameObject block) {
		Vector3 pos = block.transform.position;
		// Tests only the pivot: a block counts as gone once its pivot is left of the viewport (x <
		// 0).
		return m_Camera.WorldToViewportPoint (pos).x < 0.0f;
	}

	private bool IsInCamera(GameObject block) {
		Vector3 pos = block.transform.position;
		SpriteRenderer spriteRenderer = block.GetComponent<SpriteRenderer> ();
		// With a sprite, the left edge is the pivot minus half the width and the right edge is the
		// left edge plus the full width; the sprite is visible if the left edge is not past
		// viewport x 1 and the right edge is past 0. For example, a 2-unit sprite at x 10 spans 9
		// to 11. Without a sprite, only the pivot is tested against 0..1.
		if (spriteRenderer) {
			pos.x -= spriteRenderer.sprite.bounds.extents.x;
			Vector3 tpos = m_Camera.WorldToViewportPoint(pos);
			if (tpos.x > 1.0f) {
				return false;
			}
			pos.x += spriteRenderer.sprite.bounds.size.x;
			pos = m_Camera.WorldToViewportPoint (pos);
			return pos.x > 0.0f;
		} else {
			pos = m_Camera.WorldToViewportPoint(pos);
			return pos.x >= 0.0f && pos.x <= 1.0f;
		}
	}

	public bool NeedGenerateBlock(int step, float distance) {
		if (distance > m_CreateGroundMinDistance && step >= m_CreateGroundStartIndex) {
			// Random.Range with ints excludes the upper bound, so the roll is 1..99, and a
			// probability of 60 passes on 60 of 99 outcomes.
			return Random.Range(1, 100) <= m_GroundAppearProbability;
		}
		return false;
	}

	public bool HaveTriggerBlock(int index) {
		// Expects m_FlyAppearIndexs in ascending order: a match returns true, and the first larger
		// entry returns false.
		for (int i = 0, _l = m_FlyAppearIndexs.Length; i < _l; ++i) {
			if (m_FlyAppearIndexs [i] == index) {
				return true;
			}
			if (m_FlyAppearIndexs [i] > index) {
				return false;
			}
		}
		// Reached only when index is beyond every listed entry or the list is empty; passes on
		// 81..99, which is 19 of 99 rolls.
		return Random.Range (1, 100) > 80;
	}

	public bool HaveTimeTriggerFly() {
		// Passes on 51..99, which is 49 of 99 rolls.
		return Random.Range (1, 100) > 50;
	}

	/// <summary>
	/// The prefab must carry a Fish component; unlike CreateFish, the given height is kept.
	/// </summary>
	public void AddGroundBlock(GameObject blockCls, Vector2 position) {
		GameObject block = Instantiate (blockCls, position, Quaternion.identity) as GameObject;
		// A start of 1 to 3 seconds against Fish's default 3-second delay puts the first jump 0 to
		// 2 seconds after activation, which staggers neighbouring fish.
		block.GetComponent<Fish> ().elapsed = Random.Range (1.0f, 3.0f);
		block.transform.parent = this.transform;
		block.SetActive (false);
		m_grounds.Enqueue (block);
	}

	public void CreateBlock(Vector2 position) {
		// Needs a score above m_AppearWhaleScore and a roll below m_AppearWhaleProbability, which
		// is 39 of 99 with the default of 40.
		if (UnitySingleton<GameController>.Instance.score > m_AppearWhaleScore && Random.Range(1, 100) < m_AppearWhaleProbability) {
			CreateWhale (position);
		} else {
			CreateFish (position);
		}
	}

	public void CreateFish(Vector2 position) {
		GameObject block = Instantiate (m_Fish, position, Quaternion.identity) as GameObject;
		block.GetComponent<Fish> ().elapsed = Random.Range (1.0f, 3.0f);
		block.transform.parent = this.transform;
		Vector3 localPos = block.transform.localPosition;
		// Fish always sit at local y 0, whatever height was passed in.
		localPos.y = 0.0f;
		block.transform.localPosition = localPos;
		block.SetActive (false);
		m_grounds.Enqueue (block);
	}

	public void CreateWhale(Vector2 position) {
		GameObject block = Instantiate (m_Whale, position, Quaternion.identity) as GameObject;
		block.GetComponent<Whale> ().elapsed = Random.Range (1.0f, 3.0f);
		block.transform.parent = this.transform;
		Vector3 localPos = block.transform.localPosition;
		// Whales sit at local height 1.78 rather than at the fish line of 0.
		localPos.y = 1.78f;
		block.transform.localPosition = localPos;
		block.SetActive (false);
		m_grounds.Enqueue (block);
	}

	public void CreateBird() {
		CreateBird (Random.Range (m_SkyMinHigh, m_SkyMaxHigh));
	}

	public void CreateBird(float high) {
		// Viewport x 1.5 is half a screen width beyond the right edge, so the bird starts out of
		// sight. Only x is used from this point; the height comes from high.
		Vector3 pos = m_Camera.ViewportToWorldPoint (new Vector3 (1.5f, 0.0f, 0.0f));
		Vector3 tpos = new Vector3 (pos.x, high, 0);
		GameObject block = Instantiate (m_Bird, tpos, Quaternion.identity) as GameObject;
		block.transform.parent = this.transform;
		if (UnitySingleton<GameController>.Instance.score > m_SkyNoDelayScore) {
			Bird bird = block.GetComponent<Bird> ();
			bird.delay = 0;
		}
		m_skies.Add (block);
	}

	public void ArriveFloter(int index) {
		// Starts the bird cycle once per run, and later calls do nothing until Clear resets
		// m_StartCreateSky.
		if (!m_StartCreateSky && index > m_CreateSkyStartIndex) {
			m_StartCreateSky = true;
			StartCreateSky ();
		}
	}

	public bool haveAppear {
		get { return m_HaveAppear;}
		set {m_HaveAppear = value;	}
	}

	public void Clear() {
		m_StartCreateSky = false;
		m_HaveAppear = false;
		m_Elapsed = 0.0f;
		while (m_grounds.Count > 0) {
			GameObject block = m_grounds.Dequeue () as GameObject;
			Destroy (block);
		}
		while (m_actionGrounds.Count > 0) {
			GameObject block = m_actionGrounds.Dequeue () as GameObject;
			Destroy (block);
		}
		for (int i = m_skies.Count - 1; i >= 0; --i) {
			GameObject block = m_skies [i] as GameObject;
			Destroy (block);
		}
		m_skies.Clear ();
	}
}
