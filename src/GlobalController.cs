/*
 * Declares serializable item records (a position or an id, each paired with an ItemType), a
 * three-count level-up reward, and enums for gift kinds and shop bonus kinds.
 */
using System;
using XLua;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public struct Item
{
    public Vector3 itemPosition;
    public ItemType itemType;
}

[Serializable]
public struct ItemSave
{
    public int id;
    public ItemType itemType;
}

public struct LevelUpReward
{
    public int launcherNum;
    public int emptyNum;
    public int moneyNum;
}

public enum GiftType
{
    /// <summary>
    /// None is 0, so a default GiftType value means no gift.
    /// </summary>
    None,
    Double1h,
    Coin1h,
    Firework4,
    
    Double30m,
    Coin10h,
    Speed2m,
}


public enum ShopTotalItemType
{
    AddReward,
    ReduceCost,
}
