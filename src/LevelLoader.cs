using UnityEngine;

public class LevelLoader : MonoBehaviour
{
	public string m_levelName = string.Empty; //The name of the level that will be loaded

	public void Load() //Loads the level
	{
		Application.LoadLevel(m_levelName);
	}
	
	/// <summary>
	/// Application.Quit has no effect inside the editor.
	/// </summary>
	public void Quit()// Quits the game
	{
		Application.Quit();
	}
}
