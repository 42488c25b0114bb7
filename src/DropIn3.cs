/*
 * On each enable, slides this TextMeshProUGUI object in from local X 600 after a one-second delay
 * and flashes its alpha.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using TMPro;

public class DropIn3 : MonoBehaviour {

	
	void OnEnable () {



		transform.DOLocalMoveX(600, 0.25f).SetEase(Ease.OutCubic).From ().SetDelay(1);
		// From() runs the alpha from 0.5 back to the current value over two seconds, looping
		// twenty times.
		DOTween.ToAlpha(()=> gameObject.GetComponent<TextMeshProUGUI>().color, x=> gameObject.GetComponent<TextMeshProUGUI>().color = x, 0.5f, 2).SetDelay(0.5f).From().SetEase(Ease.InOutFlash).SetLoops (20);
		
		

		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void FadeInandOut() {
		
	}
	
	void SetValue (float alpha) {
		
	}
}
