using UnityEngine;

/// <summary>
/// The in-level camera: follows player as CAMERAFOLLOW does, and holds what Game and Die set on it.
/// </summary>
public class Camera1 : CAMERAFOLLOW {

	public GameObject finish;
	public GameObject interest;
	public GameObject cone;
	public bool isCrashing;

}
