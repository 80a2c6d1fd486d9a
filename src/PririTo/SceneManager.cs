/*
 * Loads one or more scenes in a coroutine and reports a single progress value from 0 to 1. The
 * first scene replaces the loaded ones, the rest are loaded additively in order, and the requested
 * audio, prefab and UI assets are queued with the cache manager before loading begins. Scene
 * loading fills the first 70% of the progress and waiting for the cache fills the last 30%.
 * isLoadingScene stays true from the start of the coroutine until just before finishCb runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PririTo
{
    /// <summary>
    /// 场景管理
    /// </summary>
    public class SceneManager : ISceneManager, IMgr
    {
        public bool isLoadingScene;

        public ICacheManager cacheMgr;

        SceneData currentScene;

        /// <summary>
        /// SCENE_PERCENT and CACHE_PERCENT add up to 1 and split the reported progress between
        /// scene loading and asset caching.
        /// </summary>
        const float SCENE_PERCENT = 0.7f;

        const float CACHE_PERCENT = 0.3f;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_cacheMgr"></param>
        public SceneManager(ICacheManager _cacheMgr)
        {
            cacheMgr = _cacheMgr;
        }

        public void Init()
        {

        }

        public bool CanSkip()
        {
            return false;
        }

        /// <summary>
        /// 等待读取配置
        /// </summary>
        /// <returns></returns>

        public virtual bool IsInited()
        {
            return true;
        }

        public void ChangeScene(string scene, Action<float> progressCb, Action finishCb)
        {
            // A single scene name is wrapped into SceneData with empty asset lists, so the shared
            // path preloads nothing extra.
            SceneData data = new SceneData();
            data.sceneNames.Add(scene);
            data.requireAudios = new List<string>();
            data.requirePrefabs = new List<string>();
            data.requireUIs = new List<string>();
            ChangeScene(data, progressCb, finishCb);
        }


        public void ChangeScene(List<string> scenes, Action<float> progressCb, Action finishCb)
        {
            SceneData data = new SceneData();
            for (int i = 0; i < scenes.Count; i++)
            {
                data.sceneNames.Add(scenes[i]);
            }
            data.requireAudios = new List<string>();
            data.requirePrefabs = new List<string>();
            data.requireUIs = new List<string>();
            ChangeScene(data, progressCb, finishCb);
        }

        public void ChangeScene(SceneData scene, Action<float> progressCb, Action finishCb)
        {
            // Runs on SupportBehavior's coroutine host and returns at once, so completion is
            // reported only through finishCb.
            SupportBehavior.inst.StartCoroutine(RunLoadMultiScenes(scene, progressCb, finishCb));
        }


        IEnumerator RunLoadMultiScenes(SceneData scene, Action<float> progressCb, Action finishCb)
        {
            isLoadingScene = true;
            // sceneNames must hold at least one entry, and index 0 is loaded in Single mode.
            string activeSceneName = scene.sceneNames[0];
            AddPreLoadAssets(scene);
            AsyncOperation op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(activeSceneName, LoadSceneMode.Single);
            while (!op.isDone)
            {
                if (progressCb != null)
                {
                    // Each scene gets an equal slice of the scene share. With 2 scenes and the
                    // first at progress 0.5: 0.5 × 0.5 × 0.7 = 0.175.
                    progressCb(op.progress * (1.0f / scene.sceneNames.Count) * SCENE_PERCENT);
                }

                yield return new WaitForFixedUpdate();
            }
            for (int i = 1; i < scene.sceneNames.Count; i++)
            {
                AsyncOperation multiOp = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene.sceneNames[i], LoadSceneMode.Additive);
                while (!multiOp.isDone)
                {
                    if (progressCb != null)
                    {
                        // Scene i adds i/count slices already completed. With 2 scenes, i = 1 and
                        // progress 0.5: (0.5 + 0.25) × 0.7 = 0.525.
                        progressCb((i / ((float)scene.sceneNames.Count) + (multiOp.progress * (1.0f / scene.sceneNames.Count))) * SCENE_PERCENT);
                    }

                    yield return new WaitForFixedUpdate();
                }
            }

            // Cache progress is mapped onto the range 0.7 to 1.0, so a cache progress of 0.5
            // reports 0.85.
            while (cacheMgr.IsLoadingAsset())
            {
                if (progressCb != null)
                {
                    progressCb(cacheMgr.GetLoadingProgress() * CACHE_PERCENT + SCENE_PERCENT);
                }
                yield return new WaitForFixedUpdate();
            }
            isLoadingScene = false;
            if (finishCb != null)
            {
                finishCb();
            }

        }




        private void AddPreLoadAssets(SceneData scene)
        {
            // Every asset type gets a key even when its list is empty.
            Dictionary<eAssetType, List<string>> _dict = new Dictionary<eAssetType, List<string>>();
            _dict.Add(eAssetType.Audio, new List<string>());
            _dict.Add(eAssetType.Prefab, new List<string>());
            _dict.Add(eAssetType.UI, new List<string>());
            // The scene's asset lists must not be null, and the ChangeScene overloads that take
            // names set them to empty lists.
            for (int i = 0; i < scene.requireAudios.Count; i++)
            {
                _dict[eAssetType.Audio].Add(scene.requireAudios[i]);
            }
            for (int i = 0; i < scene.requirePrefabs.Count; i++)
            {
                _dict[eAssetType.Prefab].Add(scene.requirePrefabs[i]);
            }
            for (int i = 0; i < scene.requireUIs.Count; i++)
            {
                _dict[eAssetType.UI].Add(scene.requireUIs[i]);
            }
            Mgr.cacheMgr.PreLoadAssetBundle(_dict);
        }



        /// <summary>
        /// 清除管理
        /// </summary>
        public void Dispose()
        {
        }
    }
}
