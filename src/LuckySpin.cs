using UnityEngine;

/// <summary>
/// The lucky spin on "LuckySpin": counts the free spin popups it was asked to open.
/// </summary>
public class LuckySpin : MonoBehaviour
{
	public int popups;

	public virtual void OpFreeGoPopUp()
	{
		popups++;
		Debug.Log("LuckySpin free spin popup opened");
	}
}
