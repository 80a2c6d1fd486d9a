/*
 * Keeps three nested clocks (app, game and enemy), each advanced once per frame in Update from
 * Unity's unscaled frame time. Each clock is scaled by the one above it, so changing the game
 * scale also slows or speeds enemies. Setting the game scale also drives Unity's global timeScale
 * and the shared pause flag.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;

public class TimeScaleStatic : MonoSingleton<TimeScaleStatic> {
public static bool isGamePause = false;
private float gameTimeScale = 1f;
private float appTimeScale = 1f;
private float enemyTimeScale = 1f;

private float lastGameTimeScale;
private float lastAppTimeScale;
private float lastEnemyTimeScale;

private float appTime;
private float gameTime;
private float enemyTime;

private float appDeltaTime;
private float gameDeltaTime;
private float enemyDeltaTime;

/// <summary>
/// Example: an unscaled frame of 0.02 with app, game and enemy scales of 1, 0.5 and 2 gives deltas
/// of 0.02, 0.01 and 0.02.
/// </summary>
void Update() {
	appDeltaTime = Time.unscaledDeltaTime * appTimeScale;
	gameDeltaTime = appDeltaTime * gameTimeScale;
	enemyDeltaTime = gameDeltaTime * enemyTimeScale;

	appTime += appDeltaTime;
	gameTime += gameDeltaTime;
	enemyTime += enemyDeltaTime;
}

public float GetAppTime() {
	return appTime;
}

public float GetGameTime() {
	return gameTime;
}

public float GetEnemyTime() {
	return enemyTime;
}

public float GetAppTimeDeltaTime() {
	return appDeltaTime;
}

public float GetGameTimeDeltaTime() {
	// Capped at 0.03 so a long frame or a high scale cannot produce a large step, while the
	// accumulated gameTime stays uncapped.
	return Mathf.Min(0.03f, gameDeltaTime);
}

public float GetEnemyTimeDeltaTime() {
	return Mathf.Min(0.03f, enemyDeltaTime);
}

public float GetGameTimeScale() {
	return gameTimeScale;
}

public float GetAppTimeScale() {
	return appTimeScale;
}

public float GetEnemyTimeScale() {
	return enemyTimeScale;
}

public void SetGameTimeScale(float v) {
	lastGameTimeScale = gameTimeScale;
	gameTimeScale = v;
	// Update reads unscaledDeltaTime, so this global change affects other Unity time users but not
	// this class's own clocks.
	Time.timeScale = v;
	if (v == 0) {
		isGamePause = true;
	} else {
		isGamePause = false;
	}
}

public void SetAppTimeScale(float v) {
	lastAppTimeScale = appTimeScale;
	appTimeScale = v;
}

public void SetEnemyTimeScale(float v) {
	lastEnemyTimeScale = enemyTimeScale;
	enemyTimeScale = v;
}

public static bool IsGamePause() {
	return isGamePause;
}

public static void PauseGame() {
	TimeScaleStatic.inst.SetGameTimeScale(0);
}
public static void ResumeGame() {
	TimeScaleStatic.inst.SetGameTimeScale(1);
}
}
