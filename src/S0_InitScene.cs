/*
 * On Awake, sets the target frame rate to 1000 and starts Mgr.inst.Init with a callback that calls
 * SceneStatic.ChangeScene1(null).
 */
using UnityEngine;

public class S0_InitScene : MonoBehaviour
{
    static System.Action ie;
    private void Awake()
    {
        SetFrameRate();
        Init();
    }

    //设置帧数
    private void SetFrameRate()
    {
        Application.targetFrameRate = 1000;
    }

    /// <summary>
    /// 游戏数据初始表
    /// </summary>
    private void Init()
    {
        Mgr.inst.Init(() => SceneStatic.ChangeScene1(null));
    }
}
