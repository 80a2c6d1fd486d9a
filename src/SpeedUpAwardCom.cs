/*
 * Coin pickup holding an amount set by InitMoneyText. Its effect stays hidden until SetCanGet. A
 * click plays the particle, hides the images and passes itself to OnClickMoneyBtnCb, which can
 * read money.
 */
using System;
using PririTo;
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpAwardCom : MonoBehaviour {
	private Text moneyText;
	public Button moneyBtn;
	public long money;
	public Transform effectParent;
	public ParticleSystem particle;
	public Transform imgGroup;

	public Action<SpeedUpAwardCom> OnClickMoneyBtnCb;

	private void Awake () {
		// Takes the first Button in the children, replacing any inspector value.
		moneyBtn = transform.GetComponentInChildren<Button> ();
		moneyBtn.onClick.AddListener (OnClickMoneyBtn);
		moneyText = transform.GetComponentInChildren<Text> ();
		effectParent.gameObject.SetActive (false);
	}

	private void OnClickMoneyBtn () {
		particle.Play ();
		imgGroup.gameObject.SetActive (false);
		OnClickMoneyBtnCb?.Invoke (this);
		Mgr.audioMgr.PlayExplodeCoins ();
	}

	public void InitMoneyText(long n) {
		money = n;
		moneyText.text = StringUtils.GetNumStr(n);
	}

	private void OnDestroy () {
		moneyBtn.onClick.RemoveListener (OnClickMoneyBtn);
	}

	public void SetCanGet () {
		// Enables the button and shows the effect so the coins can be collected.
		moneyBtn.enabled = true;
		effectParent.gameObject.SetActive (true);
	}
}
