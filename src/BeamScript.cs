/*
 * Spins the object to z = -1080, three full turns, over 400 seconds while its CanvasGroup fades in
 * from zero over 4 seconds. Glow then yoyos alpha toward 0.5 and back, 100 legs of 3 seconds each.
 */
using UnityEngine;
using DG.Tweening;

public class BeamScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
		transform.DORotate(new Vector3(0, 0, -1080), 400, RotateMode.FastBeyond360);
		DOTween.To (() => gameObject.GetComponent<CanvasGroup> ().alpha, x => gameObject.GetComponent<CanvasGroup> ().alpha = x, 0f, 4f).From ().OnComplete(Glow);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Glow(){
		DOTween.To (() => gameObject.GetComponent<CanvasGroup> ().alpha, x => gameObject.GetComponent<CanvasGroup> ().alpha = x, .5f, 3f).SetLoops(100, LoopType.Yoyo);
	}
}
