using UnityEngine;

public class CAMERAFOLLOW : MonoBehaviour {

    public GameObject player;

	// Use this for initialization
	void Start () {


    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // Z is held at -5; at a 0.02 s step each step closes 10% of the gap.
        transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x, player.transform.position.y, -5f), Time.deltaTime * 5f);
	}
}
