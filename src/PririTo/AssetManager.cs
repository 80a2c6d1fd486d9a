using System;
using UnityEngine;
using UnityEngine.Networking;

namespace PririTo
{
    /// <summary>
    /// Loads assets by type and name: from Resources/&lt;eAssetType&gt;/&lt;name&gt;, or from the device
    /// (PathUtils local path) through the load manager.
    /// </summary>
    public class AssetManager : IAssetManager, IMgr
    {
        ILoadManager loadMgr;

        public AssetManager(ILoadManager _loadMgr)
        {
            loadMgr = _loadMgr;
        }

        public void Init()
        {
        }

        public bool IsInited()
        {
            return true;
        }

        public bool CanSkip()
        {
            return false;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// One Resources folder per asset type, named after it (Prefab, UI, Effect, Texture, ...).
        /// </summary>
        public T LoadFromResource<T>(eAssetType type, string name) where T : UnityEngine.Object
        {
            return Resources.Load<T>(type + "/" + name);
        }

        public void LoadFromSD(eAssetType type, string name, Action<UnityWebRequest> callback, Action<float> progressCb)
        {
            loadMgr.LoadFromLocal(PathUtils.GetResourceLocalPath(type, name), type, progressCb, (o) => callback((UnityWebRequest)o), Debug.LogError);
        }

        public void LoadTxtFromSD(string name, Action<string> callback, Action<float> progressCb)
        {
            LoadFromSD(eAssetType.Text, name, (req) => callback(req.downloadHandler.text), progressCb);
        }

        // Nothing in the game loads these from the device.
        public void LoadTextureFromSD(string name, Action<Texture2D> callback, Action<float> progressCb)
        {
            throw new NotSupportedException("LoadTextureFromSD");
        }

        public void LoadAssetBundleFromSD(string name, Action<AssetBundle> callback, Action<float> progressCb)
        {
            throw new NotSupportedException("LoadAssetBundleFromSD");
        }

        public void LoadAudioFromSD(string name, Action<AudioClip> callback, Action<float> progressCb)
        {
            throw new NotSupportedException("LoadAudioFromSD");
        }
    }
}
