/// <summary>
/// MYTIME.CheckEnd answer: Idle when not started (or already ended), Run while running, End once.
/// </summary>
public enum MyTimeState
{
	Idle,
	Run,
	End
}
