/*
 * Gives each MonoBehaviour subclass one lazily found scene instance; CheckInstance lets a
 * duplicate destroy its own GameObject when it is not that instance.
 */
using UnityEngine;

public class WLSingletonMonoBehaviour <T> : MonoBehaviour
	where T : MonoBehaviour
{
	// singleton
	private static T m_instance;
	public static T Instance {
		get {
			if(m_instance == null) {
				m_instance = (T)FindObjectOfType(typeof(T));
				if(m_instance == null) {
					Debug.LogError(typeof(T) + " is nothing");
				}
			}
			return m_instance;
		}
	}
	protected bool CheckInstance() {
		if(this == Instance) {
			return true;
		}
		Destroy(gameObject);
		return false;
	}
}
