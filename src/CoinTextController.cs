/*
 * Animates Text labels counting toward a target number. A lazily created singleton registers
 * OnUpdate with SupportBehavior's update list. SetTextAnim adds or retargets one CoinTextMessage
 * per Text. OnUpdate moves each unfinished entry an eighth of the way closer every frame and
 * writes the formatted value, and RemoveText drops a label's entry. Finished entries stay in the
 * list and are reused by the next SetTextAnim for the same Text.
 */
using PririTo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinTextMessage
{
    public bool isFinished;
    public Text needChangeText;
    public long currentNum;
    public long targetNum;
}

public class CoinTextController
{
    private List<CoinTextMessage> coinTextMessageList;
    private static CoinTextController coinTextController;
    private CoinTextController()
    {
        coinTextMessageList = new List<CoinTextMessage>();
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
    }

    /// <summary>
    /// Only the update callback is removed; Inst keeps returning this same object afterwards, with
    /// no callback added again.
    /// </summary>
    public void OnDestroy()
    {
        SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
    }

    public static CoinTextController Inst
    {
        get
        {
            if (coinTextController == null)
            {
                coinTextController = new CoinTextController();
            }
            return coinTextController;
        }
    }

    private void OnUpdate()
    {
        for (int i = 0; i < coinTextMessageList.Count; i++)
        {
            if (!coinTextMessageList[i].isFinished)
            {
                // The step is differNum / 8 in integer division, and at least 1 in the right
                // direction. Example: counting from 0 toward 100 gives 12, then 23 (88/8 = 11),
                // then 32, slowing as it nears the target.
                long differNum = coinTextMessageList[i].targetNum - coinTextMessageList[i].currentNum;
                long result = 0;
                // A zero difference falls to the else branch and steps down by 1. That lands
                // within 1 of the target, so the entry finishes on the same frame.
                if (differNum > 0)
                {
                    result = coinTextMessageList[i].currentNum +
                    (long)Mathf.Max(1,
                    (float)(differNum / 8)

                    );
                }
                else
                {
                    result = coinTextMessageList[i].currentNum +
                    (long)Mathf.Min(-1,
                    (float)(differNum / 8)
                    );
                }
                coinTextMessageList[i].currentNum = result;
                coinTextMessageList[i].needChangeText.text = StringUtils.GetNumStr(result);
                // Within 1 of the target the entry is marked finished and the label shows the
                // exact target instead of the stepped value.
                if (Mathf.Abs(result - coinTextMessageList[i].targetNum) <= 1)
                {
                    coinTextMessageList[i].isFinished = true;
                    coinTextMessageList[i].needChangeText.text = StringUtils.GetNumStr(coinTextMessageList[i].targetNum);
                }
            }
        }
    }

    public void RemoveText(Text t)
    {
        int index = -1;
        for (int i = 0; i < coinTextMessageList.Count; i++)
        {
            if (coinTextMessageList[i].needChangeText == t)
            {
                index = i;
                break;
            }
        }
        // Only the first entry for t is removed; SetTextAnim never adds a second entry for the
        // same Text.
        if (index != -1)
        {
            coinTextMessageList[index].isFinished = true;
            coinTextMessageList.RemoveAt(index);
        }
    }

    public void SetTextAnim(Text t, long currentNum, long targetNum)
    {
        int index = -1;
        for (int i = 0; i < coinTextMessageList.Count; i++)
        {
            if (coinTextMessageList[i].needChangeText == t)
            {
                index = i;
                break;
            }
        }
        // If the label is still animating, only the target changes: the shown value carries on
        // from where it is and the currentNum passed in is ignored. A finished entry restarts from
        // currentNum.
        if (index != -1)
        {
            if (!coinTextMessageList[index].isFinished)
            {
                coinTextMessageList[index].targetNum = targetNum;
            }
            else
            {
                coinTextMessageList[index].currentNum = currentNum;
                coinTextMessageList[index].targetNum = targetNum;
                coinTextMessageList[index].needChangeText = t;
                coinTextMessageList[index].isFinished = false;
            }
        }
        else
        {
            CoinTextMessage coinTextMessage = new CoinTextMessage();
            coinTextMessage.needChangeText = t;
            coinTextMessage.currentNum = currentNum;
            coinTextMessage.targetNum = targetNum;
            coinTextMessage.isFinished = false;
            coinTextMessageList.Add(coinTextMessage);
        }
    }
}
