using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class DropIn2 : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		// From() slides in from local y 600 to the placed position.
		transform.DOLocalMoveY (600, 0.75f).SetEase(Ease.OutCubic).From ();
		transform.DOBlendableRotateBy(new Vector3(0,0,2),0.4f).SetDelay(0.5f);
		// The shake starts after 2 seconds and loops 10 times.
		transform.DOShakePosition (2, 1, 5, 20, false).SetDelay (2).SetLoops(10);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void FadeIn () {
		
	}
	
	void SetValue (float alpha) {
		
	}
}
