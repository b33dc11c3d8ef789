/// <summary>
/// Ids of the tips (GameText/LOCAL/Tips) used by name.
/// </summary>
public enum TIPID
{
	YES = 17,
	NO = 19,
	Tip_LITE = 23
}
