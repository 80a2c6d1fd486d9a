/*
 * Asset loading contract extending IMgr. Each SD loader reports progress and its result through
 * callbacks; one is generic by eAssetType, and four are typed for textures, bundles, audio and
 * text.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;


public interface IAssetManager : IMgr
{
	void LoadFromSD(eAssetType type, string name, Action<UnityWebRequest> callback, Action<float> progressCb);
	void LoadTextureFromSD(string name, Action<Texture2D> callback, Action<float> progressCb);
	void LoadAssetBundleFromSD(string name, Action<AssetBundle> callback, Action<float> progressCb);
	void LoadAudioFromSD(string name, Action<AudioClip> callback, Action<float> progressCb);
	void LoadTxtFromSD(string name, Action<string> callback, Action<float> progressCb);
	/// <summary>
	/// Unlike the SD loaders, this returns its asset directly, and T is constrained to
	/// UnityEngine.Object types.
	/// </summary>
	T LoadFromResource<T>(eAssetType type, string name) where T : UnityEngine.Object;
}
