/*
 * Holds two process-wide static floats, both zero until some code sets them.
 */
using UnityEngine;

public static class GameStatic
{
    //商品免费按钮弹出的时间
    public static float ShowShopFreeFireworkStartTime=0;
    //每分钟金币数
    public static float CoinPerMin=0;
}
