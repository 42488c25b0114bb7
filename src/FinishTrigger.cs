using UnityEngine;
using DG.Tweening;

public class FinishTrigger : MonoBehaviour {

	public Game gameScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Matched by name, like the checkpoint. The flag is true only while the back foot is inside.
	/// </summary>
	void OnTriggerEnter (Collider col) {
		if (col.gameObject.name == "FootBackCollider") {
			gameScript.onFinishTrigger = true;
		}
	}

	void OnTriggerExit (Collider col) {
		if (col.gameObject.name == "FootBackCollider") {
			gameScript.onFinishTrigger = false;
		}
	}
}
