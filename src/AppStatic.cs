/*
 * Static flags and an enemy speed factor shared across the game.
 */
using UnityEngine;

public class AppStatic {
    public static bool hasAd;

    public static float enemySpeedPlus = 1f;

    public static bool isFocusedGame = false;
}
