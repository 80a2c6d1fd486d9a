/*
 * Base analytics proxy whose hooks do nothing by default. Subclasses override InitAnalytics and
 * the Event overloads, and helpers such as AchievedLevel and Purchased call Event, so a subclass
 * that overrides Event also receives their data.
 */
using UnityEngine;
/// <summary>
/// 游戏内统计分析代理类
/// </summary>
public class BaseAnalytics
{
    public  virtual void InitAnalytics(string appId, string channelId, System.Action<eInstallRef, string> installRefCb)
    { 
       
    }
    //派发事件
    public virtual void Event(string s1)
    { 
        
    }

    public virtual void Event(string s1,string s2)
    { 
        
    }

    public virtual string GetEvtName(string s1)
    {
        return s1;
    }
    //关卡数
    public virtual void AchievedLevel(int l)
    {
        this.Event("Level",l.ToString());
    }
    //内购
    public virtual void Purchased(float money,int id)
    { 
        // For example, id 3 and money 2.5 send the value "3_2.5".
        this.Event("Purchased",id.ToString()+"_"+money.ToString());
    }

    public virtual void Rate(int star) {
        this.Event("Rate", star.ToString());
    }

    public virtual void ShowRate()
    {
        this.Event("ShowRate");
    }
    //开始新手教学
    public virtual void TutorialBegin()
    { 
        this.Event("TutorialBegin");
    }
    //新手教学完成
    public virtual void TutorialFinish()
    { 
        this.Event("TutorialFinish");
    }
    

}
