/*
 * Runs a slot-machine style roll of two stacked text rows that scroll upward in a loop: they
 * accelerate, hold top speed, then slow to land on a chosen text. SetRandOptions loads the options
 * and restarts the roll, creating the rows on first use. Select supplies or draws the result and
 * allows the stop. MoveTxt advances the rows each frame; whenever a row wraps from top to bottom
 * it counts a step in currentId and gets new text. RefreshSpeed changes speed at most once per
 * step by currentState and reports the result when the roll stops.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RollNumCom : MonoBehaviour
{
    public GameObject prefab;
    public List<GameObject> textObjs = new List<GameObject>();
    public List<Percentage> percents = new List<Percentage>();
    public eRollNumState currentState;
    private int lastChangeSpeedId = -1;
    public const float MAX_ROLL_SPEED = 800f;
    public const float NUM_HEIGHT = 50f;
    public float num_height;
    public const int STOP_ID = 3;
    public float countedDecelerate;
    public System.Action<string> onSelectCb;
    public float currentSpeed;
    public string selectedTxt = string.Empty;
    public float currentLength;
    public int selectedId;
    public int currentId;
    private float t;
    private bool canFinish;

    void Awake()
    {
        currentState = eRollNumState.Wait;
        // CeilToInt(800 / 3) gives 267, so three steps reach top speed and three more reach zero.
        countedDecelerate = Mathf.CeilToInt(MAX_ROLL_SPEED / 3f);
        // Row spacing comes from the prefab's rect height.
        num_height = prefab.GetComponent<RectTransform>().rect.size.y;
    }
    public void InitObjs()
    {
        // The two rows start at -num_height and 0, each with a random option text.
        for (int i = 0; i < 2; i++)
        {
            GameObject obj = GameObject.Instantiate<GameObject>(prefab);
            obj.SetActive(true);
            textObjs.Add(obj);
            ResetObj(obj, GetRandTxt(), -num_height + i * num_height);
        }
    }
    public void SetRandOptions(Dictionary<string, float> dic)
    {
        percents.Clear();
        foreach (var value in dic)
        {
            Percentage p = new Percentage();
            p.txt = value.Key;
            p.percent = value.Value;
            percents.Add(p);
        }
        currentState = eRollNumState.Start;
        // Setting options also starts the roll from rest; the two rows are created by the first
        // call only.
        currentSpeed = 0;
        // With -1, the next RefreshSpeed sees a new step and raises the speed at once.
        lastChangeSpeedId = -1;
        canFinish = false;
        if (textObjs.Count == 0)
        {
            InitObjs();
        }
    }
    public void Select(System.Action<string> cb, string txt = "")
    {
        // canFinish lets the WaitToStop state move on to ReadyToStop.
        canFinish = true;
        selectedTxt = string.IsNullOrEmpty(txt) ? GetRandStr() : txt;        
        onSelectCb = cb;
    }
    string GetRandStr()
    {
        Dictionary<object, float> dic = new Dictionary<object, float>();
        for (int i = 0; i < percents.Count; i++)
        {
            if (dic.ContainsKey(percents[i].txt))
            {
                dic[percents[i].txt] += percents[i].percent;
            }
            else
            {
                dic.Add(percents[i].txt, percents[i].percent);
            }
        }
        return (string)RandomUtils.GetRand(dic);
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        MoveTxt();
    }
    string GetRandTxt()
    {
        // A uniform pick that ignores percent; percents must not be empty.
        return percents[UnityEngine.Random.Range(0, percents.Count)].txt;
    }
    void MoveTxt()
    {
        currentLength += currentSpeed * Time.unscaledDeltaTime;
        for (int i = textObjs.Count - 1; i > -1; i--)
        {
            // Falls back to scaled deltaTime on frames where the unscaled delta is zero.
            float time = Time.unscaledDeltaTime == 0 ? Time.deltaTime : Time.unscaledDeltaTime;
            textObjs[i].transform.localPosition += new Vector3(0, currentSpeed, 0) * time;
            Vector3 pos = textObjs[i].transform.localPosition;            
            // A row more than 1.5 rows above the origin is wrapped back down by two rows.
            while (pos.y> 1.5f*num_height)
            {
                pos.y -= num_height * 2;
            }
            textObjs[i].transform.localPosition = pos;
            // A row between one and 1.5 row heights is past the top: it counts as a new step and
            // is moved two rows down, under the other row.
            if (textObjs[i].transform.localPosition.y > num_height)
            {
                currentId++;
                float nextPosY = textObjs[i].transform.localPosition.y;
                //确定停止轮
                if (currentState == eRollNumState.ReadyToStop)
                {
                    // The stop target is fixed three steps ahead of the step on which stopping
                    // begins.
                    selectedId = currentId + STOP_ID;
                    currentState = eRollNumState.StartToStop;                    
                }
                // With selectedId = k + 3 set at step k, step k + 1 gets the selected text, while
                // steps k and k + 2 get random text.
                if (currentId == (selectedId - 2) && currentState == eRollNumState.StartToStop)
                {                    
                    ResetObj(textObjs[i], selectedTxt, nextPosY - num_height * 2);
                }
                else if (currentState == eRollNumState.Stop)
                {                    
                    ResetObj(textObjs[i], selectedTxt, -num_height * i * 2);
                }
                else
                {
                    ResetObj(textObjs[i], GetRandTxt(), nextPosY - num_height * 2);
                }
            }
        }

        RefreshSpeed();
    }
    void RefreshSpeed()
    {
        //改变加速度
        if (currentId != lastChangeSpeedId)
        {
            // Speed changes once per step, tracked by lastChangeSpeedId. WaitToStop does not
            // update it, so it polls canFinish every frame.
            switch (currentState)
            {
                case eRollNumState.Start:

                    lastChangeSpeedId = currentId;
                    // From rest the speed goes 267, 534, then 801 clamped to 800, which switches
                    // to WaitToStop.
                    currentSpeed = Mathf.Clamp(currentSpeed + countedDecelerate, 0, MAX_ROLL_SPEED);//最大加速至800
                    if (currentSpeed == MAX_ROLL_SPEED)
                    {                        
                        currentState = eRollNumState.WaitToStop;
                    }
                    break;
                case eRollNumState.WaitToStop:
                    if (canFinish)
                    {
                        currentState = eRollNumState.ReadyToStop;
                    }
                    break;
                case eRollNumState.StartToStop://减速停止
                    lastChangeSpeedId = currentId;
                    // After step k the speed falls to 533, after k + 1 to 266 and after k + 2 to
                    // 0. There the state becomes Stop and the callback gets selectedTxt.
                    currentSpeed = Mathf.Clamp(currentSpeed - countedDecelerate, 0, MAX_ROLL_SPEED);
                    if (currentSpeed == 0)
                    {
                        currentState = eRollNumState.Stop;
                        if (onSelectCb != null) { onSelectCb(selectedTxt); }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// 重置物体位置及文本数值
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="txt"></param>
    /// <param name="ypos"></param>
    void ResetObj(GameObject obj, string txt, float ypos)
    {
        // Expects a child named TextNum with a Text. The row is also reparented under the prefab's
        // parent with unit scale.
        Text text = obj.transform.Find("TextNum").GetComponent<Text>();
        text.text = txt;
        obj.transform.SetParent(prefab.transform.parent);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0, ypos, 0);
    }
}
