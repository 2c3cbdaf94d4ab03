/*
 * Singleton living on its own GameObject "(singleton) <T>" that survives scene loads. The name is
 * what the Android side answers to (e.g. "(singleton) HEGspKitManager").
 */
using UnityEngine;

public class HESingleton<T> : MonoBehaviour where T : Component
{
	private static T m_Instance;

	public static T Instance {
		get {
			if (m_Instance == null) {
				string name = "(singleton) " + typeof(T).Name;
				GameObject go = GameObject.Find (name);
				if (go == null) {
					go = new GameObject (name);
				}
				m_Instance = go.GetComponent<T> ();
				if (m_Instance == null) {
					m_Instance = go.AddComponent<T> ();
				}
				DontDestroyOnLoad (go);
			}
			return m_Instance;
		}
	}
}
