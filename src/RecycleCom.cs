/*
 * Grows this object's Image to 1.3 times size over 0.1 s while a 2D collider overlaps its trigger,
 * and tweens it back to normal size on exit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RecycleCom : MonoBehaviour {
	private Image recycleImg;
	private Color normalColor;

	private void Awake () {
		recycleImg = transform.GetComponent<Image> ();
	}

	private void OnTriggerEnter2D (Collider2D collision) {
		recycleImg.transform.DOScale (Vector3.one * 1.3f,0.1f);
	}

	private void OnEnable () {
	}

	private void OnTriggerExit2D (Collider2D collision) {
		recycleImg.transform.DOScale (Vector3.one, 0.1f);
	}

}
