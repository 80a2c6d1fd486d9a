/*
 * Runs every load as a coroutine on SupportBehavior.inst and records it in m_loads under its url
 * or path, so that it can be stopped. When the request ends, RunRequest removes its own entry,
 * then calls either errCb with the error text or progressCb(1) followed by the success callback.
 * The list overloads fan out through LoadAll, which gathers the results by index and calls the
 * final callback once every item has succeeded. A single web load writes its bytes to disk before
 * the callback; a local load hands over the request itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace PririTo
{
    /// <summary>
    /// Downloads files to disk and reads local files, one coroutine per url or path (the key to
    /// stop it with).
    /// </summary>
    public class LoadManager : ILoadManager, IMgr
    {
        /// <summary>
        /// There is one entry per key. A second load under the same key overwrites the first entry,
        /// so StopLoad stops only the newer coroutine.
        /// </summary>
        Dictionary<string, Coroutine> m_loads = new Dictionary<string, Coroutine>();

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
            // Every coroutine that is still running is stopped, so none of their callbacks will
            // fire.
            foreach (var c in m_loads.Values)
            {
                SupportBehavior.inst.StopCoroutine(c);
            }
            m_loads.Clear();
        }

        /// <summary>
        /// Saves what url returns to savePath (its folder made if missing), then cb(savePath).
        /// </summary>
        public void LoadFromWeb(string url, string savePath, Action<float> progressCb, Action<string> cb, Action<string> errCb)
        {
            StartLoad(url, UnityWebRequest.Get(url), progressCb, (req) =>
            {
                // Creating a folder that already exists does nothing, so a second download into
                // the same folder is fine.
                Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                File.WriteAllBytes(savePath, req.downloadHandler.data);
                cb(savePath);
            }, errCb);
        }

        public void LoadFromWeb(List<string> url, List<string> savePath, Action<float> progressCb, Action<List<string>> cb, Action<string> errCb)
        {
            // Each item gets LoadAll's empty progress callback, so progress for a list is only the
            // share of finished items. The cast back to string holds because a single-file web
            // load passes savePath to its callback.
            LoadAll(url.Count, (i, p, done, err) => LoadFromWeb(url[i], savePath[i], p, (s) => done(s), err),
                progressCb, (list) => cb(list.ConvertAll(o => (string)o)), errCb);
        }

        public void StopLoadFromWeb(string url)
        {
            StopLoad(url);
        }

        public void StopLoadFromWeb(List<string> url)
        {
            url.ForEach(StopLoad);
        }

        /// <summary>
        /// Reads a local file; cb gets the finished UnityWebRequest, whatever the type.
        /// </summary>
        public void LoadFromLocal(string path, eAssetType type, Action<float> progressCb, Action<System.Object> cb, Action<string> errCb)
        {
            StartLoad(path, UnityWebRequest.Get("file://" + path), progressCb, (req) => cb(req), errCb);
        }

        public void LoadFromLocal(List<string> paths, List<eAssetType> types, Action<float> progressCb, Action<List<System.Object>> cb, Action<string> errCb)
        {
            LoadAll(paths.Count, (i, p, done, err) => LoadFromLocal(paths[i], types[i], p, done, err),
                progressCb, cb, errCb);
        }

        public void StopLoadFromLocal(string url)
        {
            StopLoad(url);
        }

        public void StopLoadFromLocal(List<string> url)
        {
            url.ForEach(StopLoad);
        }

        void StartLoad(string key, UnityWebRequest req, Action<float> progressCb, Action<UnityWebRequest> cb, Action<string> errCb)
        {
            m_loads[key] = SupportBehavior.inst.StartCoroutine(RunRequest(key, req, progressCb, cb, errCb));
        }

        void StopLoad(string key)
        {
            Coroutine c;
            if (m_loads.TryGetValue(key, out c))
            {
                SupportBehavior.inst.StopCoroutine(c);
                m_loads.Remove(key);
            }
        }

        IEnumerator RunRequest(string key, UnityWebRequest req, Action<float> progressCb, Action<UnityWebRequest> cb, Action<string> errCb)
        {
            yield return req.SendWebRequest();
            // The entry is removed before any callback runs, so a callback can start a new load
            // under the same key without that new load losing its entry.
            m_loads.Remove(key);
            if (!string.IsNullOrEmpty(req.error))
            {
                errCb(req.error);
                yield break;
            }
            // Progress is only ever reported as 1, at the end of a successful load.
            progressCb(1);
            cb(req);
        }

        /// <summary>
        /// Runs count loads together; progress is the share finished, cb gets the results in order.
        /// </summary>
        void LoadAll(int count, Action<int, Action<float>, Action<System.Object>, Action<string>> load,
            Action<float> progressCb, Action<List<System.Object>> cb, Action<string> errCb)
        {
            System.Object[] results = new System.Object[count];
            int finished = 0;
            for (int i = 0; i < count; i++)
            {
                // Each lambda gets its own copy of i, so each result lands in its own slot
                // whatever order the loads finish in.
                int n = i;
                load(n, (p) => { }, (o) =>
                {
                    results[n] = o;
                    finished++;
                    // With count 3, the second load to finish reports 2/3 ≈ 0.67. A failing item
                    // calls errCb and never counts as finished, so cb is not called; with count 0
                    // no load starts and cb is not called either.
                    progressCb(finished / (float)count);
                    if (finished == count)
                    {
                        cb(new List<System.Object>(results));
                    }
                }, errCb);
            }
        }
    }
}
