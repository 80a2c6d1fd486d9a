/*
 * Loads the static config tables from a protobuf file into a DataSources object. Init picks the
 * file path, preferring persistentDataPath and falling back to streamingAssetsPath. It then starts
 * a coroutine that reads the file through WWW, tracks progress and deserializes the bytes.
 * IsInited becomes true only once the deserialized data is stored.
 */
using PririTo;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// 静态配表类
    /// </summary>
    public class StaticProtoDataManager : IProtoManager, IMgr
    {

        /// <summary>
        /// Static and mutable: InitPath may switch it to the streaming assets path, and that change
        /// stays for any later instance.
        /// </summary>
        public static string PROTO_PATH = Application.persistentDataPath + "/Protos/DataSources.bytes";

        private WWW www;

        private float progressValue;

        private DataSources m_data;

        private Coroutine loadCoroutine;

        public StaticProtoDataManager()
        {
        }

        public bool IsInited()
        {
            return m_data != null;
        }

        public void Init()
        {
            InitPath();
            loadCoroutine = SupportBehavior.inst.StartCoroutine(LoadProtoFiles());
        }

        public bool CanSkip()
        {
            return false;
        }

        public DataSources GetData()
        {
            return m_data;
        }

        /// <summary>
        /// 初始化文件路径
        /// </summary>
        private void InitPath()
        {
            // Only the persistent path is checked, and the fallback path is used without checking.
            if (!System.IO.File.Exists(PROTO_PATH))
            {
                PROTO_PATH = Application.streamingAssetsPath + "/Protos/DataSources.bytes";
            }
        }


        /// <summary>
        /// 读取表格协议
        /// </summary>
        /// <returns>The proto files.</returns>
        IEnumerator LoadProtoFiles()
        {
            

            // AbsoluteUri turns the local path into a file URI that WWW can load.
            www = new WWW(new System.Uri(PROTO_PATH).AbsoluteUri);

            progressValue = www.progress;
            while (!www.isDone)
            {
                yield return null;
                // Progress is refreshed once per frame for GetProgress callers while the request
                // runs.
                progressValue = www.progress;
            }

            m_data = ProtoBuf.Serializer.Deserialize<DataSources>(new System.IO.MemoryStream(www.bytes));
            www.Dispose();
        }

        public float GetProgress()
        {
   
            return progressValue;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            if (loadCoroutine != null)
            {
                SupportBehavior.inst.StopCoroutine(loadCoroutine);
                loadCoroutine = null;
                www.Dispose();
            }
            // Clearing m_data makes IsInited return false again.
            m_data = null;
        }
    }
}
