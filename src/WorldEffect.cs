/*
 * Spawns effect prefabs at world positions as a singleton, and each Play method does nothing when
 * its prefab is unassigned. Callbacks are attached to an AnimationEventSystem on the new instance,
 * which is added when the instance lacks one, and RemoveAnimationEventHandle detaches them again.
 * Instances are not stored here, so callers keep any reference they need from the returned
 * GameObject.
 */
using UnityEngine;
using ND.Utils;

public class WorldEffect : UnitySingleton<WorldEffect>
{
	[SerializeField]
	private GameObject m_SplashEffect;

	[SerializeField]
	private GameObject m_Splash2Effect;

	[SerializeField]
	private GameObject m_Explode;

	[SerializeField]
	private GameObject m_Impact;

	[SerializeField]
	private GameObject m_Star;

	[SerializeField]
	private GameObject m_GoldDisappear;

	[SerializeField]
	private GameObject m_Waterpillar;

	[SerializeField]
	private GameObject m_Goldlighting;

	public float WaterLevel = 0;

	/// <summary>
	/// The effect must not be null; an effect without an AnimationEventSystem is left as it is.
	/// </summary>
	public void RemoveAnimationEventHandle(GameObject effect , AnimationEventSystem.AnimationEventHandler handle)
	{
		AnimationEventSystem eventSystem		=	effect.GetComponent<AnimationEventSystem>();
		if(eventSystem != null)
			eventSystem.OnAnimationEvent	-=	handle;
	}

	public void PlaySplash(Vector3 worldPosition)
	{
		if(m_SplashEffect)
		{
			Instantiate(m_SplashEffect , worldPosition , Quaternion.identity);
		}
	}

	public void PlaySplash2(Vector3 worldPosition)
	{
		if(m_Splash2Effect)
		{
			Instantiate(m_Splash2Effect , worldPosition , Quaternion.identity);
		}
	}

	/// <summary>
	/// Plaies the explode.
	/// </summary>
	/// <returns>爆炸的实例化对象</returns>
	/// <param name="worldPosition">World position.</param>
	public GameObject PlayExplode(Vector3 worldPosition , AnimationEventSystem.AnimationEventHandler complete = null)
	{
		// Returns null when no prefab is set, and attaches the handler only when one is given,
		// reusing any AnimationEventSystem the prefab already has.
		if(m_Explode)
		{
			GameObject effect	= Instantiate(m_Explode , worldPosition , Quaternion.identity) as GameObject;

			if(complete != null)
			{
				AnimationEventSystem eventSystem		=	effect.GetComponent<AnimationEventSystem>();
				if(eventSystem == null)
					eventSystem	=	effect.AddComponent<AnimationEventSystem>();
				eventSystem.OnAnimationEvent	+=	complete;
			}
			return effect;
		}

		return null;
	}

	public void PlayImpact(Vector3 worldPosition , float rotation = 0)
	{
		if(m_Impact)
		{
			GameObject effect	= Instantiate(m_Impact , worldPosition , Quaternion.identity) as GameObject;

			// Zero keeps the identity rotation; any other value replaces only the z Euler angle in
			// degrees, so 90 gives a quarter turn.
			if(rotation != 0)
			{
				Vector3 rota	=	effect.transform.eulerAngles;
				rota.z 			=	rotation;
				effect.transform.eulerAngles = rota;
			}
		}
	}

	public void PlayStar(Vector3 worldPosition , AnimationEventSystem.AnimationEventHandler complete = null)
	{
		if(m_Star)
		{
			GameObject effect = Instantiate(m_Star , worldPosition , Quaternion.identity) as GameObject;
			if(effect != null)
			{
				// Here a new AnimationEventSystem is added on every call, without looking for one
				// already on the prefab.
				AnimationEventSystem eventSystem	=	effect.AddComponent<AnimationEventSystem>();
				eventSystem.OnAnimationEvent		+=	complete;
			}
		}
	}

	public void PlayGoldDisappear(Vector3 worldPosition)
	{
		if(m_GoldDisappear)
		{
			Instantiate(m_GoldDisappear , worldPosition , Quaternion.identity);
		}
	}

	public void PlayWaterpillar(Vector3 worldPosition , AnimationEventSystem.AnimationEventHandler eventHandle = null)
	{
		if(m_Waterpillar)
		{
			GameObject effect = Instantiate(m_Waterpillar , worldPosition , Quaternion.identity) as GameObject;

			// The child collider's GameObject is activated for each new pillar and later disabled
			// by the handler below.
			BoxCollider2D boxCollider = effect.GetComponentInChildren<BoxCollider2D>();
			boxCollider.gameObject.SetActive(true);
			
			AnimationEventSystem eventSystem = effect.GetComponent<AnimationEventSystem>();
			if(eventSystem == null)
				eventSystem = effect.AddComponent<AnimationEventSystem>();


			// The anonymous handler captures this pillar's own collider, and it turns the collider
			// off on message 101. It is subscribed before the caller's handler, so it runs first.
			eventSystem.OnAnimationEvent += delegate(AnimationEventArgs e) {
				if(e.message == 101)
					boxCollider.enabled = false;
			};

			if(eventHandle != null)
				eventSystem.OnAnimationEvent += eventHandle;
		}
	}

	/// <summary>
	/// Plaies the goldlighting.
	/// </summary>
	/// <returns>金币大爆炸的实例化对象.</returns>
	/// <param name="worldPosition">World position.</param>
	/// <param name="eventHandle">Event handle.</param>
	public GameObject PlayGoldlighting(Vector3 worldPosition , AnimationEventSystem.AnimationEventHandler eventHandle = null)
	{
		// Returns null when the prefab is missing, and otherwise returns the instance whether or
		// not a handler was attached.
		if(m_Goldlighting)
		{
			GameObject effect = Instantiate(m_Goldlighting , worldPosition , Quaternion.identity) as GameObject;
			
			if(eventHandle != null)
			{
				AnimationEventSystem eventSystem = effect.GetComponent<AnimationEventSystem>();
				if(eventSystem == null)
					eventSystem = effect.AddComponent<AnimationEventSystem>();
				eventSystem.OnAnimationEvent += eventHandle;
			}

			return effect;
		}

		return null;
	}
}
