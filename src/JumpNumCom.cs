/*
 * Flickers a Text through random option strings and then settles on one chosen value. On unscaled
 * time, Update replaces the text every rollGap seconds with a uniformly random option until Select
 * is called. The next tick then shows the selected text, reports it through onSelectCb and stops
 * the roll. SetRandOptions fills the option list from a text-to-percent dictionary. Select either
 * takes a given text or draws one from the summed percents via RandomUtils.GetRand.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JumpNumCom : MonoBehaviour
{
    public System.Action<string> onSelectCb;
    public Text numTxt;
    public List<Percentage> percents = new List<Percentage>();
    private string selectedTxt = string.Empty;
    /// <summary>
    /// 50 ms between changes.
    /// </summary>
    public float rollGap = 50f/1000f;
    float lastRollTime;
    public bool stoped;
    public bool waitForNext;
    // Use this for initialization
    void Start()
    {
        // Replaces any Text assigned in the inspector with the one on this object.
        numTxt = this.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!stoped)
        {
            if (Time.unscaledTime - lastRollTime > rollGap)
            {
                lastRollTime = Time.unscaledTime;
                if (waitForNext)
                {
                    RollSelectedNum();
                }
                else
                {
                    RollNewNum();
                }
            }
        }
    }
    void RollNewNum()
    {
        // Picks by index with equal odds, ignoring percent, and needs at least one option.
        int r = UnityEngine.Random.Range(0, percents.Count);
        numTxt.text = percents[r].txt;
    }
    void RollSelectedNum()
    {
        numTxt.text = selectedTxt;
        // The callback runs with the text already showing and before stoped is set.
        onSelectCb(selectedTxt);
        stoped = true;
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
    }
    public void Select(System.Action<string> cb, string txt = "")
    {
        waitForNext = true;
        this.onSelectCb = cb;
        // An empty or null txt means a result is drawn from the options.
        if (string.IsNullOrEmpty(txt))
        {
            Dictionary<object, float> dic = new Dictionary<object, float>();
            for (int i = 0; i < percents.Count; i++)
            {
                // Entries with the same text add their percents, so each text is one key.
                if (dic.ContainsKey(percents[i].txt))
                {
                    dic[percents[i].txt] += percents[i].percent;
                }
                else
                {
                    dic.Add(percents[i].txt, percents[i].percent);
                }
            }
            selectedTxt = (string)RandomUtils.GetRand(dic);
        }
        else
        {
            selectedTxt = txt;
        }

    }
    /// <summary>
    /// Clears the stop flags and the selection; the option list and callback are kept.
    /// </summary>
    void Reset()
    {
        stoped = false;
        waitForNext = false;
        selectedTxt = string.Empty;
    }
}
public class Percentage
{
    public string txt;
    public float percent;
}
