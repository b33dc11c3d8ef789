using UnityEngine;

/// <summary>
/// Starts disabled in the scene; the stage enables it at begin, which starts the waves.
/// </summary>
public class ManagerEnemyWave : MonoBehaviour
{
	public static ManagerEnemyWave self;

	public WAVEINFO waveinfo_now = new WAVEINFO();
	public bool bGameOver;

	public virtual void Awake()
	{
		self = this;
	}

	public virtual void Start()
	{
		Debug.Log("ManagerEnemyWave start");
	}

	/// <summary>Returns the limit's index in the wave info, or -1 when it does not apply.</summary>
	public virtual int CheckLimit(EM_STAGELIMIT limit)
	{
		return waveinfo_now.list_limit.IndexOf(limit);
	}

	public virtual void GameOver()
	{
		bGameOver = true;
		enabled = false;
	}
}
