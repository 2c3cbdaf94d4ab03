/*
 * Rearms each fire: reset it, then re-enable it so its delay restarts.
 */
using UnityEngine;

public class BoatFires : MonoBehaviour {

	[SerializeField]
	private Fire[] m_Fires;
	
	public void Reset () {
		int i;
		for(i=0; i<m_Fires.Length; ++i) {
			m_Fires [i].Reset ();
			m_Fires [i].enabled = true;
		}
	}
	
}
