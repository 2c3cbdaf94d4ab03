/*
 * Scene singleton: Instance is the scene's T, found again when the cached one was destroyed; a
 * GameObject named after T is created with it when the scene has none.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : Component
{
	private static T m_Instance;

	public static T Instance {
		get {
			if (m_Instance == null) {
				m_Instance = FindObjectOfType<T> ();
				if (m_Instance == null) {
					GameObject go = new GameObject (typeof(T).Name);
					m_Instance = go.AddComponent<T> ();
				}
			}
			return m_Instance;
		}
	}
}
