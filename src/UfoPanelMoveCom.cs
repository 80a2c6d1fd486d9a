/*
 * Slides the panel in from just past the right screen edge to a quarter width left of centre. Once
 * it arrives, the light and box objects are revealed.
 */
using DG.Tweening;
using UnityEngine;

public class UfoPanelMoveCom : MonoBehaviour {
    private float rectWidth;

    public Transform panelScaleParent;

    private Vector3 arrivePos;

    public float speed = 100f;

    private bool finishMove;

    public Transform light;

    public Transform box;

    private DOTweenAnimation lightAnimation;
	void Awake () {
        rectWidth = GetComponent<RectTransform>().rect.width;
    }

    private void Start()
    {
        float panelScale = panelScaleParent.localScale.x;
        transform.localPosition = new Vector3(Screen.width / 2 + rectWidth / 2f, Screen.height / 4, 0f) / panelScale;
        arrivePos = new Vector3(-Screen.width / 4, Screen.height / 4, 0f) / panelScale;
    }

    void Update () {
        if (!finishMove)
        {
            // Lerping from the current position covers a fixed fraction of the remaining distance
            // each frame, about 10% at a 0.02 s delta, so motion eases out. The 30-unit threshold
            // is what stops it.
            transform.localPosition = Vector3.Lerp(transform.localPosition, arrivePos, TimeScaleStatic.inst.GetGameTimeDeltaTime() * 5);
            if (Vector3.Distance(transform.localPosition, arrivePos) < 30f)
            {
                finishMove = true;
                light.gameObject.SetActive(true);
                box.gameObject.SetActive(true);
            }
        }
        
    }
}
