/*
 * A component exposed to Lua that lets scripts find objects in the current panel's hierarchy by
 * name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using DG.Tweening;
using UnityEngine.EventSystems;
using PririTo;

namespace PririTo
{
    /// <summary>
    /// 提供给Lua 的当前界面的访问对象
    /// </summary>
    [LuaCallCSharp]
    public class UILuaPanelCom : MonoBehaviour
    {
        /// <summary>
        /// Every object visited by IterateGameObject is checked, and each match overwrites obj, so
        /// when several objects share a name the last one visited wins. The method returns null if
        /// nothing matches. A non-empty parent also requires the object's direct parent to have
        /// that name.
        /// </summary>
        public GameObject GetObj(string name, string parent = "")
        {
            GameObject obj = null;

            UnityExtension.IterateGameObject(this.gameObject, (o) =>
            {
                if (o.name.Equals(name))
                {
                    if (string.IsNullOrEmpty(parent) || (o.transform.parent != null && o.transform.parent.name.Equals(parent)))
                    {
                        obj = o;
                    }
                }
            });
            return obj;
        }

        public void AddListenToUIEventTrigger(string name, Action cb, string parent="")
        {
        }

        public void Dispose()
        {
        }
    }
}
