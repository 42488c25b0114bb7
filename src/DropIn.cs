/*
 * Tweens this transform with DOTween: on Start it drops in from local Y movey after delay1, and
 * each OnEnable tilts it by rotateangle degrees and then shakes it.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class DropIn : MonoBehaviour {

	public float delay1, movex;
	public float delay2 = 1f, delay3 = 2f;
	public float rotateangle = 2f;
	public float movey = 600f, shakedur = 5f, shakestr = 5f;

	// Use this for initialization
	void Start () {
		transform.DOLocalMoveY (movey, 1).SetEase(Ease.OutBounce).From ().SetDelay (delay1);
	}

	void OnEnable() {
		transform.DOBlendableRotateBy(new Vector3(0,0,rotateangle),0.4f).SetDelay(delay2);
		// Runs ten shake loops of shakedur seconds each, starting after delay3.
		transform.DOShakePosition (shakedur, shakestr, 2, 50, false).SetDelay (delay3).SetLoops(10);
	}

	// Update is called once per frame
	void Update () {

	
	}

	void FadeIn () {

	}

	void SetValue (float alpha) {

	}
}
