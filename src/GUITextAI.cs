using System;
using UnityEngine;

// Moves its text slot along a GUIMoveLine each frame, on real time.
[Serializable]
public class GUITextAI : MonoBehaviour
{
	private GUITextObj textObj;
	private GUIMoveLine move;

	public virtual void Init()
	{
		textObj = gameObject.GetComponent(typeof(GUITextObj)) as GUITextObj;
	}

	// null stops the move.
	public virtual void Set_Move(GUIMoveLine line)
	{
		move = line;
	}

	public virtual void Update()
	{
		if (move != null && move.enabled && textObj != null)
			textObj.pos = move.Run(Time.unscaledDeltaTime);
	}
}
