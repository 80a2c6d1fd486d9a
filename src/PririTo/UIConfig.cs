/*
 * Stores per-panel settings keyed by panel type: the entry and exit effects to play, a mask flag
 * and the type itself. Lookup uses the generic type argument and returns null when no entry exists
 * for that type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PririTo
{
    public class UIConfig
    {
        static Dictionary<Type, UIConfigData> m_uiConfigDict = new Dictionary<Type, UIConfigData>();

        public static UIConfigData GetUIConfig<T>() where T : UIObject
        {
            if (m_uiConfigDict.ContainsKey(typeof(T)))
            {
                return m_uiConfigDict[typeof(T)];
            }
            return null;
        }
    }

    public class UIConfigData
    {
        public bool m_mask;
        public Type m_type;
        public List<eUIEffect> m_inEffects = new List<eUIEffect>();
        public List<eUIEffect> m_outEffects = new List<eUIEffect>();
        /// <summary>
        /// The effect lists are copied into this object's own lists, so later changes to the
        /// caller's lists leave the stored config unchanged.
        /// </summary>
        public UIConfigData(List<eUIEffect> inEff, List<eUIEffect> outEff, bool mask, Type type)
        {
            this.m_inEffects.AddRange(inEff);
            this.m_outEffects.AddRange(outEff);
            this.m_mask = mask;
            this.m_type = type;
        }
    }
}
