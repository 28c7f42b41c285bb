// SKELETON (lead)
public class GameLoop : UnityEngine.MonoBehaviour { public delegate System.Collections.IEnumerator CoroutineFunc(); public UnityEngine.GameObject m_startBackground; public static void startCoroutine(CoroutineFunc f){} }
