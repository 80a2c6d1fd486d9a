/*
 * Fills speedUpImg from empty to full over 0.7 s of game time, for example half full after 0.35 s,
 * then shows speedUpText.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpPanelAnimCom : MonoBehaviour {
	public Image speedUpImg;
	//快了x倍
	public Text speedUpText;

	private bool finishChangeImg;
	private float startTime;

	// Use this for initialization
	private void Start () {
		startTime = TimeScaleStatic.inst.GetGameTime ();
		speedUpText.gameObject.SetActive (false);
	}

	// Update is called once per frame
	private void Update () {
		if (!finishChangeImg) {
			float progress = (TimeScaleStatic.inst.GetGameTime () - startTime) / 0.7f;
			speedUpImg.fillAmount = progress;
			// The text appears once, after the fill completes.
			if (progress >= 1) {
				finishChangeImg = true;
				speedUpText.gameObject.SetActive (true);
			}
		}
	}
}
