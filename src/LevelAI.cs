using UnityEngine;

/// <summary>
/// A level group. Entering its trigger sets the level, then every group fades out for about a
/// second of Time.time and reports to ManagerLevel.
/// </summary>
public class LevelAI : MonoBehaviour
{
	public int level;

	private bool bFade;
	private float fade_start;

	public virtual void Enable()
	{
		gameObject.SetActive(true);
	}

	// Sent by the physics trigger (or the host) without the collider, which is not needed.
	public virtual void OnTriggerEnter()
	{
		ManagerLevel.self.Trigger(this);
		ManagerLevel.self.FadeOut();
	}

	public virtual void FadeOut()
	{
		if (bFade)
			return;
		bFade = true;
		fade_start = Time.time;
	}

	public virtual void Update()
	{
		if (bFade && Time.time - fade_start >= 1f)
		{
			bFade = false;
			gameObject.SetActive(false);
			ManagerLevel.self.Destroy(this);
		}
	}
}
