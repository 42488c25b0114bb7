/*
 * Sets the Game's onCheckpoint flag while an object named FootBackCollider is inside this trigger,
 * and clears it when that object leaves.
 */
using UnityEngine;
using DG.Tweening;

public class CheckpointTrigger : MonoBehaviour {

	public Game gameScript;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider col) {
		Debug.Log(col.gameObject.name);
		// Other colliders are only logged; the flag stays unchanged.
		if (col.gameObject.name == "FootBackCollider") {
			gameScript.onCheckpoint = true;
		}
	}

	void OnTriggerExit(Collider col) {
		Debug.Log(col.gameObject.name);
		if (col.gameObject.name == "FootBackCollider") {
			gameScript.onCheckpoint = false;
		}
	}
}
