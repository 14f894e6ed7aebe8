// Stand-in for 2D Toolkit: tk2dSpriteCollectionData (a collection's sprite names), tk2dBaseSprite and
// tk2dSprite (a sprite from a collection, by id), tk2dTextMesh (text and colour). They hold the
// state the game sets and reads; nothing is drawn.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
	public string name = "";
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	/// <summary>The id (index) of the named sprite; 0 when there is none, as in 2D Toolkit.</summary>
	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; ++i)
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		return 0;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] Color _color = Color.white;
	[SerializeField] int _spriteId = 0;

	public Color color { get { return _color; } set { _color = value; } }
	public int spriteId { get { return _spriteId; } set { _spriteId = value; } }

	public int GetSpriteIdByName(string name)
	{
		return collection != null ? collection.GetSpriteIdByName(name) : 0;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;

	public string text { get { return _text; } set { _text = value ?? ""; } }
	public Color color { get { return _color; } set { _color = value; } }
	/// <summary>Rebuilds the text mesh in 2D Toolkit; nothing is drawn here.</summary>
	public void Commit() { }
}
