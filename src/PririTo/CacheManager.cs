/*
 * Keeps a dictionary of assets keyed by name, filled by PreLoadAssetBundle through the asset
 * manager and read or dropped by GetResource and UnLoadResource. Keys are stored lower-cased, but
 * lookups and removals use the name exactly as passed, so callers must pass the lower-cased form.
 */
using System.Collections.Generic;

namespace PririTo
{
    /// <summary>
    /// Keeps preloaded assets by lower-cased name, so UIManager instantiates a cached view instead
    /// of loading it again.
    /// </summary>
    public class CacheManager : ICacheManager, IMgr
    {
        IAssetManager assetMgr;
        Dictionary<string, UnityEngine.Object> m_cache = new Dictionary<string, UnityEngine.Object>();

        public CacheManager(IAssetManager _assetMgr)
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
            m_cache.Clear();
        }

        /// <summary>
        /// Loads at once from Resources, so nothing is left loading afterwards.
        /// </summary>
        public void PreLoadAssetBundle(Dictionary<eAssetType, List<string>> resources)
        {
            foreach (var kv in resources)
            {
                for (int i = 0; i < kv.Value.Count; i++)
                {
                    // A name listed twice, or under two types, keeps only the last load; a name
                    // Resources cannot find is stored with a null value.
                    m_cache[kv.Value[i].ToLower()] = assetMgr.LoadFromResource<UnityEngine.Object>(kv.Key, kv.Value[i]);
                }
            }
        }

        public UnityEngine.Object GetResource(string name)
        {
            UnityEngine.Object res;
            // On a miss TryGetValue leaves res null, so an unknown name returns null instead of
            // throwing.
            m_cache.TryGetValue(name, out res);
            return res;
        }

        public void UnLoadResource(string name)
        {
            m_cache.Remove(name);
        }

        /// <summary>
        /// Because PreLoadAssetBundle finishes inside its call, loading is never in progress and
        /// progress is always 1.
        /// </summary>
        public bool IsLoadingAsset()
        {
            return false;
        }

        public float GetLoadingProgress()
        {
            return 1;
        }
    }
}
