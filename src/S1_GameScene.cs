/*
 * On Awake, creates a ChapterController GameObject with an enabled ChapterCom. On Start, schedules
 * a repeating notification, but only when PlayerStatic reports none yet.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public class S1_GameScene : MonoBehaviour
{
    const string NOTIFICATION_TITLE = "Got your money!";
    const string NOTIFICATION_CONTENT = "Lots of money waiting for you here. Click and take a look";

    private MainPanel mainPanel;

    //当前主章节的管理器
    private ChapterCom chapterCom;

    void Awake()
    {
        //管理主章节
        chapterCom = GetChapter();
    }

    void Start()
    {
        //设置默认配置标识
        SetDefaultAudioSetting();
        LoadNotification();
    }

    private void LoadNotification()
    {
        // The flag is set right after scheduling, so later Starts skip adding another
        // notification.
        if (!PlayerStatic.HasNotification())
        {
            NotificationUtils.AddNotificationRepeatDayAfterSec(NOTIFICATION_TITLE, NOTIFICATION_CONTENT, 30);
            PlayerStatic.SetNotification(true);
        }
    }

    private void SetDefaultAudioSetting()
    {
    }

    //实例化章节管理器
    private ChapterCom GetChapter()
    {
        // A new object is created each time this scene awakes; nothing here destroys an earlier
        // one.
        GameObject obj = new GameObject("ChapterController");
        ChapterCom chapterCom = obj.GetMissingComponent<ChapterCom>();
        chapterCom.enabled = true;
        return chapterCom;
    }

    void SetData()
    {
    }
}
