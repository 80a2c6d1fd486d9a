/*
 * Maps each save type to its file under persistentDataPath. Only PlayerInfo, SettingInfo and
 * PlayerRecordInfo have paths, and any other type throws. GetPath is virtual, so a subclass can
 * add or change paths.
 */
using System;
using PririTo;
using UnityEngine;

/// <summary>
/// 存储地址的工厂类
/// </summary>
public class SaveFactory
{

    public virtual string GetPath<T>()
    {

        //玩家数据
        if (typeof(T) == typeof(PlayerInfo))
        {
            return Application.persistentDataPath + @"/playerinfo.sav";
        }
        //设置数据
        if (typeof(T) == typeof(SettingInfo))
        {
            return Application.persistentDataPath + @"/setting.sav";
        }
        //玩家通关数据
        if (typeof(T) == typeof(PlayerRecordInfo))
        {
            return Application.persistentDataPath + @"/playerrecord.sav";
        }
        throw new Exception("No path for this type:" + typeof(T));
    }
}
