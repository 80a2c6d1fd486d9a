/*
 * Sets this object's Canvas sorting order relative to a parent canvas; for example, parent order 5
 * plus sortOrderChange 2 gives 7.
 */
using UnityEngine;

public class SetCanvasLayer : MonoBehaviour {
	private Canvas canvas;

	public Transform parentCanvas;

	public int sortOrderChange;

	private void Awake () {
		canvas = transform.GetComponent<Canvas> ();
	}

	private void Start () {
		var parent = parentCanvas.GetComponent<Canvas>();
		if (canvas != null && parent != null) {
			canvas.sortingOrder = parent.sortingOrder + sortOrderChange;
		}
	}
}
