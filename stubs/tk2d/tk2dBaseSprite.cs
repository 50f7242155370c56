// Stand-in for 2D Toolkit: sprites and sprite collections. A plain renderer: it holds what the game sets;
// sprite names are data read back, a name the collection lacks gets a blank definition added.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	static tk2dSpriteCollectionData shared;
	static readonly tk2dSpriteDefinition blank = new tk2dSpriteDefinition { name = "" };

	// the collection of sprites that were given none
	internal static tk2dSpriteCollectionData placeholder { get { return shared ?? (shared = new tk2dSpriteCollectionData()); } }

	public int GetSpriteIdByName(string name)
	{
		int id = Array.FindIndex(spriteDefinitions, d => d != null && d.name == name);
		if (id >= 0) return id;
		id = spriteDefinitions.Length;
		Array.Resize(ref spriteDefinitions, id + 1);
		spriteDefinitions[id] = new tk2dSpriteDefinition { name = name };
		return id;
	}

	internal tk2dSpriteDefinition definition(int id)
	{
		return id >= 0 && id < spriteDefinitions.Length && spriteDefinitions[id] != null ? spriteDefinitions[id] : blank;
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public tk2dSpriteCollectionData Collection
	{
		get { return collection ?? (collection = tk2dSpriteCollectionData.placeholder); }
		set { collection = value; }
	}

	public tk2dSpriteDefinition CurrentSprite { get { return Collection.definition(spriteId); } }
	public tk2dSpriteDefinition GetCurrentSpriteDef() { return CurrentSprite; }
	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }

	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
	public void SetSprite(string spriteName) { spriteId = GetSpriteIdByName(spriteName); }
	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) { Collection = newCollection; spriteId = newSpriteId; }
	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName) { Collection = newCollection; SetSprite(spriteName); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Vector2 clipBottomLeft = Vector2.zero;
	public Vector2 clipTopRight = Vector2.one;

	public Rect ClipRect
	{
		get { return new Rect(clipBottomLeft.x, clipBottomLeft.y, clipTopRight.x - clipBottomLeft.x, clipTopRight.y - clipBottomLeft.y); }
		set { clipBottomLeft = new Vector2(value.x, value.y); clipTopRight = new Vector2(value.x + value.width, value.y + value.height); }
	}
}
