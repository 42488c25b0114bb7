using UnityEngine;

/// <summary>
/// This class holds no logic of its own.
/// </summary>
public class FinishTag : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
