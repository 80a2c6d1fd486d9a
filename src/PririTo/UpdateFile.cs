/*
 * Refreshes one local file from a web address. Any existing local copy is deleted first. The
 * download then goes through the load manager with the given progress and error callbacks, and
 * callback runs once the manager reports completion.
 */
using System;
using UnityEngine;
using System.IO;
using UnityEngine.Networking;

namespace PririTo
{
    public class UpdateFile
    {
        string localPath;
        string webPath;
        ILoadManager loadMgr;
        public UpdateFile(ILoadManager _loadMgr,string _localPath, string _webPath)
        {
            this.localPath = _localPath;
            this.webPath = _webPath;
            this.loadMgr = _loadMgr;
        }

        public void UpdateLocalFile(Action callback, Action<float> progressCb, Action<string> errCb)
        {
            FileInfo _file = new FileInfo(localPath);

            if (_file.Exists)
            {
                File.Delete(localPath);
            }
            else
            {
                Debug.Log("not found!!!!");
            }
            // The completion argument p is only logged, and callback receives nothing from it.
            loadMgr.LoadFromWeb(this.webPath, this.localPath,progressCb, (p) => {
                Debug.Log("文件已更新："+this.webPath+"--更新到"+p);
                callback();
            },errCb);
        }
    }
}
