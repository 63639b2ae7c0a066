// Stand-in for the 2D Toolkit plug-in (tk2d): only the members that the scripts call; nothing is
// drawn. The scripts' `using tk2dRuntime;` and `using tk2dRuntime.TileMap;` need only the namespaces.
using System;
using UnityEngine;

namespace tk2dRuntime.TileMap { }

public class tk2dSpriteCollectionData
{
    public string[] spriteNames;

    public int GetSpriteIdByName(string name)
    {
        return Array.IndexOf(spriteNames, name);
    }
}

public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    public int SortingOrder;

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}
