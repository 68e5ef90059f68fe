/*
 * Looks up sprites by name from the serialized sprite list, building a name-to-sprite dictionary
 * once on first lookup; when two sprites share a name, the earlier one in the list wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class Atlas : ScriptableObject {
	public List<Sprite> sprites = new List<Sprite> ();

	public Texture2D alphaTex;
	public int tmpOrder;
	private Dictionary<string, Sprite> map;
	public string LayerName;
	public Material Mat;
	private void Init () {
		if (map != null) {
			return;
		}
		map = new Dictionary<string, Sprite>();
		for (int i = 0; i < sprites.Count; i ++) {
			if (!map.ContainsKey(sprites[i].name)) {
				map.Add(sprites[i].name, sprites[i]);
			}
		}
	}
	public Sprite GetSpriteByName (string name) {
		Init();
		if (name != null && map.ContainsKey(name)) {
			return map[name];
		}
		return null;
	}

}
