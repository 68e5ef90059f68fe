/// <summary>
/// Quality levels; LODCtrl sets the shaders' maximum LOD to level * 100 + 200.
/// </summary>
public enum LODLevel
{
	Low,
	Middle,
	High
}
