/*
 * Instantiates effect prefabs loaded by name through the asset manager and places each one at a
 * world position. Removal is either scheduled with AutoDestroyCom after duration seconds or left
 * to the caller through DestroyEffect. No list of created effects is kept, so Dispose has nothing
 * to clean up.
 */
using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// Places effect prefabs (Resources/Effect) in the world, optionally removed after duration seconds.
    /// </summary>
    public class EffectManager : IEffectManager, IMgr
    {
        IAssetManager assetMgr;

        public EffectManager(IAssetManager _assetMgr)
        {
            assetMgr = _assetMgr;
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

        public void CreateEffect(string name, Vector3 pos, bool autoDestroy, float duration = 2f)
        {
            // The loaded prefab itself is never placed; only the copy made from it is moved.
            GameObject go = GameObject.Instantiate(assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, name));
            go.transform.position = pos;
            if (autoDestroy)
            {
                AutoDestroyCom.AutoDestroy(go, duration);
            }
        }

        public void DestroyEffect(GameObject obj)
        {
            GameObject.Destroy(obj);
        }
    }
}
