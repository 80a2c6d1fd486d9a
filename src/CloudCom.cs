/*
 * Moves one UI cloud image from right to left across the screen at random intervals, using a
 * four-state machine in Update paced by TimeScaleStatic game time. The cloud starts hidden in
 * Wait, the enum's default value. Every 3 to 5 seconds it has a one-in-five chance to launch. It
 * is then placed just off the right edge at a random height, scaled and given a random leftward
 * speed. It moves until it is fully past the left edge, then hides and waits again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudCom : MonoBehaviour
{
    private Image cloudImg;
    private float rectWidth;
    private float showCloudTime;
    private float showCloudCd;
    private float panelScale = 1;
    private MainPanel mPanel;
    private float moveSpeed;
    private const float DEFAULT_SPEED = -50;

    private enum CloudState
    {
        Wait,
        ReadyToMove,
        Move,
        Stop
    }
    private CloudState currentCloudState;
    void Awake()
    {
        cloudImg = GetComponent<Image>();
        cloudImg.enabled = false;
        // Width in parent units, including this object's scale at Awake; it is used to place the
        // cloud just outside either screen edge.
        rectWidth = GetComponent<RectTransform>().rect.width * transform.localScale.x;
        float x = (Screen.width / 2 + rectWidth / 2) / panelScale;
        float y = Random.Range(-Screen.height / 16f, -Screen.height * 3f / 16f) / panelScale;
        transform.localPosition = new Vector3(x, y, 0);
        showCloudTime = TimeScaleStatic.inst.GetGameTime();
        showCloudCd = Random.Range(3f, 5f);
    }

    void Start()
    {

    }

    void Update()
    {
        switch (currentCloudState)
        {
            case CloudState.Wait:
                if (TimeScaleStatic.inst.GetGameTime() - showCloudTime > showCloudCd)
                {
                    showCloudTime = TimeScaleStatic.inst.GetGameTime();
                    showCloudCd = Random.Range(3f, 5f);
                    // Integer Random.Range excludes the max, so num is 0 to 4 and a launch happens
                    // on one roll in five.
                    int num = Random.Range(0, 5);
                    if (num == 0)
                    {
                        currentCloudState = CloudState.ReadyToMove;
                    }
                }
                break;
            case CloudState.ReadyToMove:
                float x = (Screen.width / 2 + rectWidth / 2) / panelScale;
                float y = Random.Range(-Screen.height / 16f, -Screen.height * 3f / 16f) / panelScale;
                transform.localPosition = new Vector3(x, y, 0);
                transform.localScale = Vector3.one * Random.Range(0.4f, 1f);
                cloudImg.enabled = true;
                // DEFAULT_SPEED is negative, so the speed lies between -25 and -75 units per
                // second, always leftward.
                moveSpeed = Random.Range(DEFAULT_SPEED / 2, DEFAULT_SPEED * 3 / 2);
                currentCloudState = CloudState.Move;
                break;
            case CloudState.Move:
                Vector3 pos = transform.localPosition;
                pos.x += moveSpeed * TimeScaleStatic.inst.GetGameTimeDeltaTime();
                transform.localPosition = pos;
                // Example: Screen.width 1080 and rectWidth 200 start the cloud at x = 640 and stop
                // it at -670, 30 units beyond the point where it leaves the screen.
                if (pos.x <= (-Screen.width / 2 - rectWidth / 2) / panelScale - 30)
                {
                    currentCloudState = CloudState.Stop;
                }
                break;
            case CloudState.Stop:
                cloudImg.enabled = false;
                currentCloudState = CloudState.Wait;
                break;
            default:
                break;
        }

    }
}
