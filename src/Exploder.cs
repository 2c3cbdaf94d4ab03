/*
 * An exploding floater: once the player has stood on it (Box.playerOn) for m_Delay seconds it
 * explodes: the explosion effect plays, its sprites are hidden and the child trigger tagged "Die"
 * (m_DieTrigger) is switched on. Reset puts it back.
 */
using UnityEngine;

public class Exploder : MonoBehaviour
{
	[SerializeField]
	private float m_Delay = 1.5f;
	[SerializeField]
	private GameObject m_DieTrigger;

	private float m_Elapsed = 0f;
	private bool m_Exploded = false;
	private Box m_Box;

	void Start()
	{
		m_Box = GetComponent<Box>();
	}

	void Update()
	{
		if (GameEngine.instance.pause || m_Exploded || !m_Box.playerOn) {
			return;
		}
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= m_Delay) {
			Explode();
		}
	}

	private void Explode()
	{
		m_Exploded = true;
		UnitySingleton<WorldEffect>.Instance.PlayExplode(transform.position);
		SetVisible(false);
		m_DieTrigger.SetActive(true);
	}

	public void Reset()
	{
		m_Elapsed = 0f;
		m_Exploded = false;
		SetVisible(true);
		m_DieTrigger.SetActive(false);
	}

	private void SetVisible(bool visible)
	{
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
		for (int i = 0; i < renderers.Length; i++) {
			renderers[i].enabled = visible;
		}
	}
}
