/*
 * Brings local resources in line with a manifest. CheckAllLocalFiles downloads file.txt to local
 * storage, reads it back and builds an UpdateFile for each listed path that is missing locally or
 * whose MD5 differs. CheckAndUpdateFiles then starts all those downloads at once, reports combined
 * progress, and calls finishCb after the last one completes. Each manifest line is split on '|';
 * the second field is the relative path and the third is the MD5.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using UnityEngine.Networking;

namespace PririTo
{
    public class UpdateManager : IUpdateManager,IMgr
    {
        static Action<float> ra;
        public const string FILE_NAME = "file.txt";
        ILoadManager loadMgr;
        public UpdateManager(ILoadManager _loadMgr)
        {
            this.loadMgr = _loadMgr;
        }

        public void Init()
        {
        }
        public bool CanSkip()
        {
            return true;
        }
        public bool IsInited()
        {
            return true;
        }
        public void Dispose()
        {
            this.loadMgr = null;
        }

        /// <summary>
        /// An empty update list calls finishCb immediately. Otherwise all downloads start in the
        /// same loop, and fileUpdated counts their completion callbacks, so finishCb runs only when
        /// the count reaches fileCount.
        /// </summary>
        public void CheckAndUpdateFiles(Action finishCb, Action<float> progressCb, Action<string> errorCb)
        {
            this.CheckAllLocalFiles((files) => {
                if (files.Count == 0)
                {
                    finishCb();
                    return;
                }
                var fileCount = files.Count;
                int fileUpdated = 0;
                for (int i = 0; i < files.Count; i++)
                {
                    files[i].UpdateLocalFile(()=> {
                        fileUpdated++;
                        if (fileUpdated == fileCount)
                            finishCb();
                    }, (p) => {
                        // Overall progress is the completed fraction plus this file's share of its
                        // own progress. For example, with 4 files, 1 done and the current one at
                        // 0.5, the result is 1/4 + 0.25 * 0.5 = 0.375.
                        progressCb(fileUpdated/(float)fileCount+ (1 / (float)fileCount)*p);
                    },errorCb);
                }
            },errorCb);
        }


        public void CheckAllLocalFiles(Action<List<UpdateFile>> finishCb, Action<string> errorCb)
        {
            var localFilePath = PathUtils.GetResourceLocalPath(eAssetType.UpdateFile,FILE_NAME);
            var webFilePath = PathUtils.GetResourceWebPath(eAssetType.UpdateFile, FILE_NAME);

            // Manifest download progress is ignored. The success callback's path is loaded back as
            // text, and the result is cast to UnityWebRequest so its raw bytes can be decoded as
            // UTF-8.
            this.loadMgr.LoadFromWeb(webFilePath, localFilePath, (p) => {
                }, (path) => {
                    loadMgr.LoadFromLocal(path, eAssetType.Text, (progress) => {}, (obj) => {
                        var str = Encoding.UTF8.GetString(((UnityWebRequest)obj).downloadHandler.data);
                        var strA = str.Split('\n');
                        // One yyyyMMddHHmmss stamp is taken per check and appended as ?v= to every
                        // download URL in this batch, so URLs differ between checks made in
                        // different seconds.
                        var dateStr = DateTime.Now.ToString("yyyyMMddHHmmss");
                        var files = new List<UpdateFile>();
                        for (int i = 0; i < strA.Length; i++)
                        {
                            // Blank lines are skipped, including the empty piece after a trailing
                            // newline. With CRLF line endings the '\r' ends up on the last field,
                            // which Trim removes before the MD5 comparison.
                            if (string.IsNullOrEmpty(strA[i]))
                                continue;
                            var ss = strA[i].Split('|');
                            var _path = ss[1];
                            // Rooted paths and paths with a '..' segment are logged and skipped
                            // before any directory is created for them.
                            if (!IsRelativeResourcePath(_path))
                            {
                                Debug.LogWarning("skip invalid update path: " + _path);
                                continue;
                            }
                            var file = PathUtils.GetResourceLocalPath(_path);
                            var webPath = PathUtils.GetResourceWebPath(_path);
                            var dir = Path.GetDirectoryName(file);
                            // The target directory is created during the check, even for files
                            // that turn out to be up to date.
                            if (!Directory.Exists(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }
                            var _web = webPath + "?v=" + dateStr;
                            // A missing file is always queued without reading the MD5 field. An
                            // existing file is hashed and compared with the manifest value by
                            // exact string equality, so letter case must match what
                            // IOHelper.md5file returns.
                            bool needsUpdate = !File.Exists(file);
                            if (!needsUpdate)
                            {
                                var md5Web = ss[2].Trim();
                                var md5A = IOHelper.md5file(file);
                                Debug.Log(md5Web + "-----------" + md5A + "-----------"+ss[1]);
                                needsUpdate = !md5Web.Equals(md5A);
                            }
                            if (needsUpdate)
                            {
                                var uf = new UpdateFile(loadMgr,file, _web);
                                files.Add(uf);
                            }
                        }
                        if (finishCb != null)
                            finishCb(files);
                    },errorCb);
                },errorCb);
         }

        /// <summary>
        /// The path is split on both '/' and '\\', so "a/../b" and "a\\..\\b" are both rejected, as
        /// is a segment like " .. " after Trim. Empty and rooted paths are rejected too. Segments
        /// such as "..." or "..a" pass.
        /// </summary>
        private static bool IsRelativeResourcePath(string relPath)
        {
            if (string.IsNullOrEmpty(relPath) || Path.IsPathRooted(relPath))
                return false;
            foreach (var part in relPath.Split('/', '\\'))
            {
                if (part.Trim() == "..")
                    return false;
            }
            return true;
        }
    }
}
