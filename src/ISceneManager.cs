/*
 * Scene switching contract that takes scene data, one scene name or a list of names, along with
 * progress and finish callbacks.
 */
using System;
using System.Collections.Generic;

public interface ISceneManager : IMgr
{
	void ChangeScene(SceneData scene, Action<float> progressCb, Action finishCb);
	void ChangeScene(string scene, Action<float> progressCb, Action finishCb);
	void ChangeScene(List<string> scene, Action<float> progressCb, Action finishCb);
}
