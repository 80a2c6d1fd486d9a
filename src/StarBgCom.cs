using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarBgCom : MonoBehaviour {
	private List<Image> starList;

	private void Awake () {

		starList = new List<Image> ();

		// This also picks up an Image on this object itself, not only on its children.
		Image[] image = GetComponentsInChildren<Image> ();

		for (int i = 0; i < image.Length; i++) {
			starList.Add (image[i]);
		}
	}

	// Use this for initialization
	private void Start () {

	}

	// Update is called once per frame
	private void Update () {

	}
}
