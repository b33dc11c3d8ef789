using UnityEngine;

/// <summary>
/// Keeps the last shock's values; value swings around valueorg with an amplitude that decays by
/// timeconst each second, shocktimepersec swings a second.
/// </summary>
public class CameraShock : MonoBehaviour
{
	public float amplitude;
	public float timeconst;
	public float valueorg;
	public int shocktimepersec;
	public float value;

	private float now_amplitude;

	public virtual void CameraShockEnable(float amplitude, float timeconst, float valueorg, int shocktimepersec)
	{
		this.amplitude = amplitude;
		this.timeconst = timeconst;
		this.valueorg = valueorg;
		this.shocktimepersec = shocktimepersec;
		now_amplitude = amplitude;
		value = valueorg;
	}

	public virtual void Update()
	{
		if (now_amplitude <= 0)
			return;
		now_amplitude -= now_amplitude * timeconst * Time.deltaTime;
		if (now_amplitude < 0.01f)
			now_amplitude = 0;
		value = valueorg + now_amplitude * (float)System.Math.Sin(Time.time * shocktimepersec * 2 * System.Math.PI);
	}
}
