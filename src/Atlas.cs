using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton that cuts NGUI atlas textures into Unity Sprites looked up by name.
/// </summary>
class Atlas {

	/// <summary>
	/// Static, so it persists beyond the instance that filled it.
	/// </summary>
	static List<UIAtlas>	m_atlasLoaded = new List<UIAtlas>();
	static Atlas			s_instance = null;

	Dictionary<string, Dictionary<string, Sprite>>	m_dictionary
				= new Dictionary<string, Dictionary<string, Sprite>>();

	public Atlas(string[] p_pathList)
	{
		Texture2D				texture;
		Rect					rect;
		Dictionary<string, Sprite> dico;
		Sprite newSprite;

		foreach (string path in p_pathList)
		{
			// Each path must name a Resources prefab carrying a UIAtlas.
			UIAtlas atlas = Resources.Load<GameObject>(path).GetComponent<UIAtlas>();
			BetterList<string> l = atlas.GetListOfSprites();

			texture = (atlas.texture as Texture2D);
			dico = new Dictionary<string, Sprite>();
			
			m_atlasLoaded.Add(atlas);
			foreach (string spriteName in l)
			{
				UISpriteData spriteData = atlas.GetSprite(spriteName);
				// Need to flip y ordinate
				rect = new Rect(spriteData.x, texture.height - spriteData.y - spriteData.height,
				                spriteData.width, spriteData.height);
				// Pivot at the bottom-left corner.
				newSprite = Sprite.Create(texture, rect, new Vector2(0f, 0f));
				newSprite.name = spriteName;
				// A sprite name repeated within one atlas throws here.
				dico.Add(spriteName, newSprite);
			}
			// A repeated path throws; paths are the keys for GetSprite.
			m_dictionary.Add(path, dico);
		}
	}

	#region Static method
	/// <summary>
	/// First loaded atlas holding the sprite; p_atlasName is compared with the UIAtlas object name,
	/// not the path.
	/// </summary>
	public static UIAtlas GetAtlas(string p_name, string p_atlasName = null)
	{
		foreach (UIAtlas atlas in m_atlasLoaded)
		{
			if (atlas.GetSprite(p_name) != null)
			{
				if (p_atlasName == null || p_atlasName == atlas.name)
					return (atlas);
			}
		}
		Debug.LogError("Atlas: No atlas found for sprite " + p_name);
		return (null);
	}

	/// <summary>
	/// Only the first call with a list builds the instance; later lists are ignored, and a null
	/// list before that returns null.
	/// </summary>
	public static Atlas GetInstance(string[] p_atlasList = null)
	{
		if (p_atlasList == null && s_instance == null)
			return (null);
		if (s_instance == null)
			s_instance = new Atlas(p_atlasList);
		return (s_instance);
	}
	#endregion

	#region Get Sprite from Atlas
	/// Search a sprite in all atlas
	/// <param name="p_name">The sprite's name</param>
	/// <returns>
	/// First sprite found with p_name
	/// or null if not found
	/// </returns>
	public Sprite GetSprite(string p_name)
	{
		// When several atlases hold the name, dictionary order decides which sprite is returned.
		foreach (KeyValuePair<string, Dictionary<string, Sprite>> kmv in m_dictionary)
		{
			if (kmv.Value.ContainsKey(p_name))
				return kmv.Value[p_name];
		}
		Debug.LogError("Atlas: Sprite \"" + p_name + "\" not found");
		return (null);
	}

	/// Search a sprite in an atlas
	/// <param name="p_name">The sprite's name</param>
	/// <param name="p_atlasName">The atlas's path</param>
	/// <returns>
	/// Sprite named p_name in p_atlasName
	/// or null if not found
	/// </returns>	
	public Sprite GetSprite(string p_name, string p_atlasName)
	{
		if (m_dictionary.ContainsKey(p_atlasName) && m_dictionary[p_atlasName].ContainsKey(p_name))
			return m_dictionary[p_atlasName][p_name];
		Debug.LogError("Atlas: Sprite \"" + p_name + "\" not found");
		return (null);
	}
	#endregion
}
