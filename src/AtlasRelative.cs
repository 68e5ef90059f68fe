using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Which Atlas holds each sprite, by sprite name, built from the atlases in Resources.
/// </summary>
public static class AtlasRelative
{
    static Dictionary<string, Atlas> relation;

    public static void Init()
    {
        relation = new Dictionary<string, Atlas>();
        foreach (var atlas in Resources.LoadAll<Atlas>(""))
        {
            foreach (var sprite in atlas.sprites)
            {
                if (sprite != null && !relation.ContainsKey(sprite.name))
                {
                    relation.Add(sprite.name, atlas);
                }
            }
        }
    }

    /// <summary>
    /// The sprite of that name from its atlas, or null. An unknown name builds the relation
    /// again, for atlases added since.
    /// </summary>
    public static Sprite GetSprite(string name)
    {
        Atlas atlas;
        if (relation == null || !relation.TryGetValue(name, out atlas) || !atlas)
        {
            Init();
            relation.TryGetValue(name, out atlas);
        }
        return atlas ? atlas.GetSpriteByName(name) : null;
    }
}
