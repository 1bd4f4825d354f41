using UnityEngine;

class GameobjectManager : MonoBehaviour
{
	public static T GetComponentNamedInChildren<T>(GameObject p_go, string p_name)
		where T : MonoBehaviour
	{
		// Searches active children only; the first GameObject with a matching name wins.
		T[] components = p_go.GetComponentsInChildren<T>();

		if (components == null) {
			return (null);
		}
		
		foreach (T component in components) {
			MonoBehaviour script = (component as MonoBehaviour);
			if (script.name == p_name) 
				return ((script as T));
		}
		return (null);
	}
}
