/// <summary>
/// Stage limit kinds; no_item has the value 0 and no_run the value 1.
/// </summary>
public enum EM_STAGELIMIT
{
	no_item,
	no_run
}
