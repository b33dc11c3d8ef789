using System;

/// <summary>
/// One finger slot of ButtonTouch.MultiCheck. buse is set on down and cleared by the consumer
/// on release; idx_down is the rect pressed, idx_up the rect released on (-1 none).
/// </summary>
[Serializable]
public class MultiTouchInfo
{
	public bool buse;
	public TOUCHSTATE state = TOUCHSTATE.none;
	public int idx_down = -1;
	public int idx_up = -1;
	public int fingerId;
}
