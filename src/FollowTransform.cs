using UnityEngine;

/// <summary>On the main camera: the followed target and the clamp bounds set per device.</summary>
public class FollowTransform : MonoBehaviour
{
	public Vector2 Vertical;
	public Vector2 Horizontal;
	public Transform targetTransform;
}
