/// <summary>
/// How an LOD control compares the current level with its showLevel.
/// </summary>
public enum LODCtrlType
{
	GreaterEqualThan,
	Equal,
	LessEqualThan
}
