/*
 * Cache contract: preloads bundles grouped by asset type, serves or unloads them by name, and
 * reports loading progress.
 */
using System.Collections.Generic;

public interface ICacheManager : IMgr
{
	void PreLoadAssetBundle(Dictionary<eAssetType, List<string>> resources);
	UnityEngine.Object GetResource(string name);
	void UnLoadResource(string name);
	bool IsLoadingAsset();
	float GetLoadingProgress();
}
