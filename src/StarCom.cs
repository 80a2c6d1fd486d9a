/*
 * Makes a star twinkle through a four-state cycle: hidden, shown at a random opacity, then hidden
 * again. Every 1 to 5 s of game time, a hidden or shown star rolls Random.Range(1, 4). That gives
 * 1, 2 or 3, and the state changes only on a 3, so each wait has a one in three chance.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarCom : MonoBehaviour {
	private enum StarState {
		Hide,
		StarToShow,
		WaitToStop,
		Stop
	}

	private Image starImg;

	private float showCd;
	private float hideCd;

	private float showStarTime;
	private float hideStarTime;

	private StarState currentStarState;
	private void Awake () {
		starImg = GetComponent<Image> ();
		starImg.enabled = false;

		showStarTime = TimeScaleStatic.inst.GetGameTime ();

		showCd = Random.Range (1f, 5f);
		hideCd = Random.Range (1f, 5f);

	}

	private void Update () {
		switch (currentStarState) {
			case StarState.Hide:
				if (TimeScaleStatic.inst.GetGameTime () - showStarTime > showCd) {
					showStarTime = TimeScaleStatic.inst.GetGameTime ();
					showCd = Random.Range (1f, 5f);
					int rate = Random.Range (1, 4);
					if (rate == 3) {
						currentStarState = StarState.StarToShow;
					}
				}
				break;
			// Lasts a single frame: it enables the star, picks an alpha and starts the visible
			// timer.
			case StarState.StarToShow:
				starImg.enabled = true;

				//随机透明度
				Color color = starImg.color;
				color.a = Random.Range (0, 1f);
				starImg.color = color;

				currentStarState = StarState.WaitToStop;
				hideStarTime = TimeScaleStatic.inst.GetGameTime ();
				break;
			case StarState.WaitToStop:
				if (TimeScaleStatic.inst.GetGameTime () - hideStarTime > hideCd) {
					hideStarTime = TimeScaleStatic.inst.GetGameTime ();
					hideCd = Random.Range (1f, 5f);
					int rate = Random.Range (1, 4);
					if (rate == 3) {
						currentStarState = StarState.Stop;
					}
				}
				break;
			// Also lasts one frame; it restarts the hidden timer before going back to Hide.
			case StarState.Stop:
				showStarTime = TimeScaleStatic.inst.GetGameTime ();
				starImg.enabled = false;
				currentStarState = StarState.Hide;
				break;
			default:
				break;
		}

	}
}
