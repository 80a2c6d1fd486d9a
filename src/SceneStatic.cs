/*
 * Switches to the game scene by asking the scene manager to load one named scene, passing cb
 * through.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneStatic
{
    //挪亚方舟场景
    public static void ChangeScene1(Action cb)
    {
        SceneData data = new SceneData();
        data.sceneNames = new List<string> { "S1_GameScene" };
        Mgr.sceneMgr.ChangeScene(data, null, cb);
    }
}
