/*
 * Runs a UFO button that periodically flies across the screen. Awake instantiates the prefab
 * hidden and wires its button to clickUfoBtnCb. Init must then supply the panel scale and parent
 * and start the cooldown clock. Update alternates between waiting out the cooldown in game time
 * and steering the UFO through a freshly randomised list of waypoints, hiding it again at the last
 * one.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using PririTo;

public class UfoControllerCom : MonoBehaviour {
    private GameObject ufoObj;
    private const string ufoName = "Ufo";

    /// <summary>
    /// Width of the UFO rect, used to start and end each pass fully outside the screen edge.
    /// </summary>
    private float ufoSize;

    /// <summary>
    /// Divisor that converts screen-pixel positions into the parent panel's local units.
    /// </summary>
    private float panelScale;

    private List<Vector3> posList;

    private bool canMove;

    /// <summary>
    /// Index of the waypoint last reached; the UFO is always heading for currentOffset + 1.
    /// </summary>
    private int currentOffset;

    private float speed = 120f;

    /// <summary>
    /// Game time when the UFO was last hidden, or when Init ran; a pass starts once showCd has
    /// elapsed since then.
    /// </summary>
    private float showTime;

    private const float showCd = 120f;

    private Button ufoBtn;

    public System.Action clickUfoBtnCb;

    private Transform ufoImgGroup;

    private void Awake ()
    {
        GameObject ufoPrefab = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, ufoName);
        ufoObj = Instantiate(ufoPrefab);
        ufoObj.SetActive(false);
        ufoImgGroup = ufoObj.transform.Find("UfoImgGroup");
        ufoSize = ufoObj.GetComponent<RectTransform>().rect.width;
        ufoBtn = ufoObj.GetComponentInChildren<Button>();
        ufoBtn.onClick.AddListener(OnClickUfoBtn);

        posList = new List<Vector3>();
    }

    /// <summary>
    /// Must run before the cooldown can be meaningful, because it sets panelScale, which divides
    /// every waypoint, and the first showTime.
    /// </summary>
    public void Init(float p ,Transform t)
    {
        panelScale = p;
        ufoObj.transform.SetParent(t);
        ufoObj.Reset();
        showTime = TimeScaleStatic.inst.GetGameTime();
    }

    private void OnClickUfoBtn()
    {
        if (clickUfoBtnCb == null)  return;
        clickUfoBtnCb();
    }

    /// <summary>
    /// Builds 13 waypoints: right off-screen, leftward across to left off-screen, back to right
    /// off-screen, then leftward again. Each has a random height between 0.1875 and 0.375 of the
    /// screen and ±50 px of x jitter on the inner points.
    /// </summary>
    private void StartMove ()
    {
        posList.Clear();
        // Worked example: a screen 1080 wide, ufoSize 200 and panelScale 2 give x = (540 + 200) /
        // 2 = 370. Screen.width / 2 is integer division.
        posList.Add(new Vector3(Screen.width / 2 + ufoSize, Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(Screen.width / 4 + Random.Range(-50f, 50f), Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(Random.Range(-50f, 50f), Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(-Screen.width / 4 + Random.Range(-50f, 50f), Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(-Screen.width / 2 - ufoSize, Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(-Screen.width / 4 + Random.Range(-50f, 50f), Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(Random.Range(-50f, 50f), Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(Screen.width / 4 + Random.Range(-50f, 50f), Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(Screen.width / 2 + ufoSize, Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        
        posList.Add(new Vector3(Screen.width / 4 + Random.Range(-50f, 50f), Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(Random.Range(-50f, 50f), Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(-Screen.width / 4 + Random.Range(-50f, 50f), Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);
        posList.Add(new Vector3(-Screen.width / 2 - ufoSize, Random.Range(0.1875f, 0.375f) * Screen.height, 0f) / panelScale);


        ufoObj.transform.localPosition = posList[0];
        ufoObj.SetActive(true);
        canMove = true;
    }

    private void Update()
    {
        if (canMove)
        {
            // Index Count - 1 is the final waypoint, so reaching it ends the pass.
            if (currentOffset != posList.Count - 1)
            {
                // Moves at a constant speed of 120 local units per second of game time straight
                // toward the next waypoint.
                ufoObj.transform.localPosition += speed * (posList[currentOffset + 1] - ufoObj.transform.localPosition).normalized
            * TimeScaleStatic.inst.GetGameTimeDeltaTime();

                // Counts a waypoint as reached within 5 units instead of testing exact equality.
                if (Vector3.Distance(ufoObj.transform.localPosition, posList[currentOffset + 1]) < 5f)
                {
                    currentOffset++;
                    // Targets 5 to 8 make up the rightward leg, so the image group is mirrored
                    // about Y while it travels right and faces forward otherwise.
                    if (currentOffset + 1 >= 5 && currentOffset + 1 <= 8)
                    {
                        ufoImgGroup.localEulerAngles = new Vector3(0f, 180f, 0f);
                    }
                    else
                    {
                        ufoImgGroup.localEulerAngles = Vector3.zero;
                    }
                }
            }
            else
            {
                // Restarts the cooldown from now and resets the index so the next StartMove begins
                // at waypoint 0.
                canMove = false;
                showTime = TimeScaleStatic.inst.GetGameTime();
                ufoObj.SetActive(false);
                currentOffset = 0;
            }
        }
        else
        {
            float nowTime = TimeScaleStatic.inst.GetGameTime();
            if (nowTime - showTime >= showCd)
            {
                StartMove();
            }
        }

    }

    private void OnDestroy()
    {
        ufoBtn.onClick.RemoveListener(OnClickUfoBtn);
    }


    


}
