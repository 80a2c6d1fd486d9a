/*
 * Drives one firework row in the shop. Init fills the row from FireworkModel and SaveStatic, picks
 * a button state by comparing the firework's type with the player's current item type, and calls
 * SetBtnState to show the matching child and wire the click. Coin purchases go out as
 * Events.OnBuyFirework and come back through OnBuyFireworkResult, and coin changes re-check
 * whether the player can afford it. Update polls reward-ad readiness and, for the eligible row,
 * turns the coin button into a video button after a shared cooldown.
 */
using System;
using PririTo;
using UnityEngine;
using UnityEngine.UI;

public class ShopFireworkItemCom : MonoBehaviour {
	public Image fireworkImg;
	public Text fireworkName;
	public Button buyBtn;
	private Firework firework;

	public Transform buyLock;
	public Transform buyUnLock;
	public Transform buyAd;
	public Transform buyShow;
	public Text buyUnlockText;
	public Image lockImg;
	public Image unlockImg;
	public Image adImg;
	public Image showImg;

	public Text rewardText;
	public Text cdText;

	/// <summary>
	/// Invoked with Const.NOENOUGH_PARKSPACE when a purchase result comes back as not bought.
	/// </summary>
	public Action<string> ShowEnoughSpaceRemindCb;

	public Transform ReduceCostTrans;
	public Text ReduceCostText;

	/// <summary>
	/// Game time of the last reward-ad readiness poll; Update polls at most every 0.5 s.
	/// </summary>
	private float lastCheckADTime;
	private bool needCheckAd = false;
	/// <summary>
	/// Discount fraction from the current reduce-cost shop level, passed to every
	/// SaveStatic.GetFireworkCost call here.
	/// </summary>
	private float reduceCost;
	/// <summary>
	/// Set only for the row whose type is exactly two below the current item type, once that is at
	/// least Const.NEWEST_FIREWORK_GET_INIT_LEVEL; it lets Update switch the row to Video.
	/// </summary>
	private bool btnCanShowAd;
	private enum BuyBtnState {
		None,
		Lock,
		Unlock,
		Show,
		Video
	}

	private BuyBtnState buyBtnState;

	private void Awake () {
		// Every row hears every result, so OnBuyFireworkResult filters by firework; both listeners
		// are removed in OnDestroy.
		EvtDispatcher.AddListener (Events.OnBuyFireworkResult, OnBuyFireworkResult);
		EvtDispatcher.AddListener (Events.OnChangeCoin, OnChangeCoin);
	}

	public void Init (Firework f) {
		firework = f;
		lastCheckADTime = TimeScaleStatic.inst.GetGameTime ();

		int type = (int) FireworkModel.inst.GetTypeWithId (f.id);
		rewardText.text = StringUtils.GetNumStr (SaveStatic.GetOffline (type)) + "/shoot";
		cdText.text = SaveStatic.GetPlayFireworkCd (type).ToString ("0.0") + "s";

		fireworkImg.overrideSprite = FireworkModel.inst.prefabImage[FireworkModel.inst.GetTypeWithId (firework.id)];
		fireworkName.text = FireworkModel.inst.GetNameWithId (f.id);

		reduceCost = SaveStatic.GetReduceCostShopResult (SaveStatic.GetReduceCostShopLv ());
		InitBtnState ();
		InitReduceCostState();

	}

	/// <summary>
	/// Only the coin-buy state depends on the balance, so other states ignore the change.
	/// </summary>
	private void OnChangeCoin(object[] args) {
		if (buyBtnState == BuyBtnState.Unlock) {
			if (SaveStatic.GetCoin () >= SaveStatic.GetFireworkCost (firework, reduceCost)) {
				buyBtn.interactable = true;
			} else {
				buyBtn.interactable = false;
			}
		}

	}
	
	/// <summary>
	/// Types above the current item type return early and leave the badge as it is; otherwise a
	/// fraction such as 0.1 shows as 10% off.
	/// </summary>
	private void InitReduceCostState() {
		if (FireworkModel.inst.GetTypeWithId (firework.id) > SaveStatic.GetCurrentItemType ()) {
			return;
		}
		float reduceCost = SaveStatic.GetReduceCostShopResult (SaveStatic.GetReduceCostShopLv ());
		if (reduceCost != 0) {
			ReduceCostTrans.gameObject.SetActive (true);
			ReduceCostText.text = (reduceCost * 100).ToString ("0") + "%\noff";
		} else {
			ReduceCostTrans.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// At current type One, only One is buyable. At Two, One is buyable and Two is shown. Above
	/// Two, types two or more below the current one are buyable, types above it are locked, and the
	/// current type and the one just below it are shown. For example, with the fifth type current,
	/// types one to three buy, four and five show, and six and up lock.
	/// </summary>
	private void InitBtnState () {
		if (SaveStatic.GetCurrentItemType () == ItemType.One) {
			if (FireworkModel.inst.GetTypeWithId (firework.id) == ItemType.One) {
				buyBtnState = BuyBtnState.Unlock;
			} else {
				buyBtnState = BuyBtnState.Lock;
			}
		} else if (SaveStatic.GetCurrentItemType () == ItemType.Two) {
			if (FireworkModel.inst.GetTypeWithId (firework.id) == ItemType.One) {
				buyBtnState = BuyBtnState.Unlock;
			} else if (FireworkModel.inst.GetTypeWithId (firework.id) == ItemType.Two) {
				buyBtnState = BuyBtnState.Show;
			} else {
				buyBtnState = BuyBtnState.Lock;
			}
		} else if (FireworkModel.inst.GetTypeWithId (firework.id) <= SaveStatic.GetCurrentItemType () - 2) {
			buyBtnState = BuyBtnState.Unlock;
			if ((int) SaveStatic.GetCurrentItemType () - 2 >= Const.NEWEST_FIREWORK_GET_INIT_LEVEL && FireworkModel.inst.GetTypeWithId (firework.id) == SaveStatic.GetCurrentItemType () - 2) {
				btnCanShowAd = true;
			}
		} else if (FireworkModel.inst.GetTypeWithId (firework.id) > SaveStatic.GetCurrentItemType ()) {
			buyBtnState = BuyBtnState.Lock;
		} else {
			buyBtnState = BuyBtnState.Show;
		}
		SetBtnState ();
	}

	private void SetBtnState () {
		switch (buyBtnState) {
			case BuyBtnState.Lock:
				buyLock.gameObject.SetActive (true);
				buyUnLock.gameObject.SetActive (false);
				buyShow.gameObject.SetActive (false);
				buyAd.gameObject.SetActive (false);
				buyBtn.interactable = false;
				fireworkImg.overrideSprite = FireworkModel.inst.prefabLockImage[FireworkModel.inst.GetTypeWithId (firework.id)];
				break;
			case BuyBtnState.Unlock:
				needCheckAd = false;
				buyLock.gameObject.SetActive (false);
				buyUnLock.gameObject.SetActive (true);
				buyShow.gameObject.SetActive (false);
				buyAd.gameObject.SetActive (false);
				buyBtn.targetGraphic = unlockImg;
				buyUnlockText.text = StringUtils.GetNumStr (SaveStatic.GetFireworkCost (firework, reduceCost));
				if (SaveStatic.GetCoin () >= SaveStatic.GetFireworkCost (firework, reduceCost)) {
					buyBtn.interactable = true;
				} else {
					buyBtn.interactable = false;
				}
				// Removing first keeps a single listener when SetBtnState runs again for this row.
				// Video is only reached from Unlock, so the listener is already attached then.
				buyBtn.onClick.RemoveListener (OnClickBuyBtn);
				buyBtn.onClick.AddListener (OnClickBuyBtn);
				break;
			case BuyBtnState.Show:
				needCheckAd = false;
				buyBtn.targetGraphic = showImg;
				buyBtn.interactable = false;
				buyShow.gameObject.SetActive (true);
				buyLock.gameObject.SetActive (false);
				buyUnLock.gameObject.SetActive (false);
				buyAd.gameObject.SetActive (false);
				break;
			case BuyBtnState.Video:
				needCheckAd = true;
				buyBtn.targetGraphic = adImg;
				buyBtn.interactable = true;
				buyShow.gameObject.SetActive (false);
				buyLock.gameObject.SetActive (false);
				buyUnLock.gameObject.SetActive (false);
				buyAd.gameObject.SetActive (true);
				break;
		}
	}

	/// <summary>
	/// args[0] is the firework and args[1] whether it was bought; results for other rows are
	/// dropped. On success the cost and balance are read again to refresh the text and the button.
	/// </summary>
	private void OnBuyFireworkResult (object[] args) {
		Firework f = (Firework) args[0];
		if (!f.Equals (firework)) {
			return;
		}
		bool isBought = (bool) args[1];
		if (isBought) {
			Mgr.audioMgr.PlayBuyClip ();
			if (buyBtnState == BuyBtnState.Unlock) {
				if (SaveStatic.GetCoin () >= SaveStatic.GetFireworkCost (firework, reduceCost)) {
					buyBtn.interactable = true;
				} else {
					buyBtn.interactable = false;
				}
				buyUnlockText.text = StringUtils.GetNumStr (SaveStatic.GetFireworkCost (firework, reduceCost));
			}
		} else {
			Mgr.audioMgr.PlayButtonPress ();
			if (ShowEnoughSpaceRemindCb != null) {
				ShowEnoughSpaceRemindCb(Const.NOENOUGH_PARKSPACE);
			}
		}
	}

	private void OnClickBuyBtn () {
		Mgr.analyMgr.Event ("BuyShopPanel");
		Mgr.audioMgr.PlayButtonPress ();
		if (buyBtnState == BuyBtnState.Unlock) {
			// Coin purchase; the ad path below raises the same event with false as its last
			// argument.
			EvtDispatcher.Trigger (Events.OnBuyFirework, firework, true, true);
		} else if (buyBtnState == BuyBtnState.Video) {
			if (Mgr.adMgr.IsRADReady ()) {
				Mgr.adMgr.ShowRAD (flag => {
					Mgr.analyMgr.Event ("AdMaxFirework");
					EvtDispatcher.Trigger (Events.OnBuyFirework, firework, true, false);
					// Resets the cooldown shared through GameStatic, so the video offer waits
					// Const.NEWEST_FIREWORK_GET_CD again.
					GameStatic.ShowShopFreeFireworkStartTime = TimeScaleStatic.inst.GetGameTime ();
					buyBtnState = BuyBtnState.Unlock;
					SetBtnState ();
				}, Const.NEWEST_FIREWORK_GET_REWARD_EVT);
			}
		}
	}

	private void OnDestroy () {
		buyBtn.onClick.RemoveListener (OnClickBuyBtn);
		EvtDispatcher.RemoveListener (Events.OnBuyFireworkResult, OnBuyFireworkResult);
		EvtDispatcher.RemoveListener (Events.OnChangeCoin, OnChangeCoin);
	}

	private void Update () {
		if (needCheckAd) {
			// Keeps the video button enabled only while a reward ad is ready.
			if (TimeScaleStatic.inst.GetGameTime () - lastCheckADTime > 0.5f) {
				lastCheckADTime = TimeScaleStatic.inst.GetGameTime ();
				buyBtn.interactable = Mgr.adMgr.IsRADReady ();
			}
		}
		
		// Once the shared cooldown has passed, the eligible row becomes a video button; after the
		// ad it returns to Unlock.
		if ((buyBtnState == BuyBtnState.Unlock)&& btnCanShowAd) {
			if (TimeScaleStatic.inst.GetGameTime() - GameStatic.ShowShopFreeFireworkStartTime >= Const.NEWEST_FIREWORK_GET_CD) {
				buyBtnState = BuyBtnState.Video;
				SetBtnState();
			}
		}
	}
}
