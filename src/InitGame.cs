using UnityEngine;

public class InitGame : MonoBehaviour
{

	// Use this for initialization
	void Awake()
	{
		// Builds the shared Atlas once; later GetInstance calls reuse it.
		string[] atlas = new string[] { "Atlas/UI" };
		Atlas.GetInstance(atlas);
	}
}
