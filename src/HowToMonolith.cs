using UnityEngine;

/// <summary>
/// The tutorial board; Game moves it to spot1 when it leaves.
/// </summary>
public class HowToMonolith : MonoBehaviour {

	public Vector3 spot1;

}
