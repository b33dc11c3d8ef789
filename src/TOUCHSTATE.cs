/// <summary>
/// What ButtonTouch saw of a finger this frame; every state but none lasts one frame.
/// </summary>
public enum TOUCHSTATE
{
	none,
	down,
	move,
	sameup,
	anotherup
}
