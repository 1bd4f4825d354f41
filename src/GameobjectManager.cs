/*
 * Returns the first component of type T, on the object or its active children, whose GameObject
 * name matches, or null.
 */
using UnityEngine;

class GameobjectManager : MonoBehaviour
{
	public static T GetComponentNamedInChildren<T>(GameObject p_go, string p_name)
		where T : MonoBehaviour
	{
		T[] components = p_go.GetComponentsInChildren<T>();

		if (components == null) {
			return (null);
		}
		
		foreach (T component in components) {
			if (component.name == p_name) 
				return (component);
		}
		return (null);
	}
}
