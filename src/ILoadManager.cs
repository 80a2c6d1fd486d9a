/*
 * Loading contract with single and batch forms for web downloads and for local loads. Each start
 * method takes progress, success and error callbacks, and the stop methods identify a load by its
 * url or path string.
 */
using System;
using System.Collections.Generic;

public interface ILoadManager:IMgr
{
    void LoadFromWeb(string url, string savePath, Action<float> progressCb, Action<string> cb, Action<string> errCb);
    void LoadFromWeb(List<string> url, List<string> savePath, Action<float> progressCb, Action<List<string>> cb, Action<string> errCb);
    void StopLoadFromWeb(string url);
    void StopLoadFromWeb(List<string> url);

    void LoadFromLocal(string path, eAssetType type, Action<float> progressCb, Action<System.Object> cb, Action<string> errCb);
    /// <summary>
    /// Local loads hand back untyped objects, so callers cast them according to the eAssetType they
    /// passed.
    /// </summary>
    void LoadFromLocal(List<string> paths, List<eAssetType> types, Action<float> progressCb, Action<List<System.Object>> cb, Action<string> errCb);
    void StopLoadFromLocal(string url);
    void StopLoadFromLocal(List<string> url);
}
