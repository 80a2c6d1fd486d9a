/*
 * Stores and loads save objects as files, with the file path for each type chosen by the injected
 * SaveFactory and the reading and writing done through IOHelper. Init creates default files for
 * the player, setting and record types when none exist, so Load can then be called for those types
 * without the missing-file exception. Readiness is taken from the injected load manager rather
 * than from this class.
 */
using System;
using UnityEngine;
using DG.Tweening.Plugins;
namespace PririTo
{
    /// <summary>
    /// 本地存取数据管理类
    /// </summary>
    public class SaveManager : ISaveManager, IMgr
    {
        public SaveFactory saveFty;

        public ILoadManager loadMgr;


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_loadMgr"></param>
        /// <param name="_saveFty"></param>
        public SaveManager(ILoadManager _loadMgr, SaveFactory _saveFty)
        {
            loadMgr = _loadMgr;
            saveFty = _saveFty;
            // Registers the JSON importers at construction, before any Save or Load through this
            // instance.
            JsonExtension.RegisterImporters();
        }

        public void Init()
        {
            InitData<PlayerInfo>();
            InitData<SettingInfo>();
            InitData<PlayerRecordInfo>();
        }

        public bool CanSkip()
        {
            return false;
        }

        /// <summary>
        /// 等待读取配置
        /// </summary>
        /// <returns></returns>

        public virtual bool IsInited()
        {
            return loadMgr.IsInited();
        }


        /// <summary>
        /// 清除管理
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// T类型只能为程序类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void InitData<T>() where T : BaseSaveInfo, new()
        {
            // Existing files are left untouched, so saved data is not overwritten by defaults, and
            // only a missing type gets a fresh InitDefault object.
            if (!IsExist<T>())
            {
                T info = new T();
                info.InitDefault();
                Save(info);
            }
        }

        /// <summary>
        /// T类型只能为程序类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void Save<T>(T data)
        {
            // The base SaveFactory throws for unknown types, so this check only catches a factory
            // override that returns null or empty.
            if (string.IsNullOrEmpty(GetPath<T>()))
            {
                throw new Exception("No save path Found!");
            }
            IOHelper.SetData(GetPath<T>(), data);
        }


        /// <summary>
        /// T类型只能为程序类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Load<T>() where T : new()
        {
            // Throws rather than returning a default when the file is absent, so call InitData for
            // the type first.
            if (!IsExist<T>())
            {
                throw new Exception("No save data Found!");
            }
            return IOHelper.GetData<T>(GetPath<T>());
        }



        /// <summary>
        /// T类型只能为程序类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public bool IsExist<T>()
        {
            return IOHelper.IsFileExists(GetPath<T>());
        }




        /// <summary>
        /// 获取存储路径
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public string GetPath<T>()
        {
            return saveFty.GetPath<T>();
        }


    }
}
