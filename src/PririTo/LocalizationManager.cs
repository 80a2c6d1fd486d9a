using System.Collections.Generic;
using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// A string table per language: Resources/Localization/&lt;Lang&gt;.txt, one key=value a line
    /// ("\n" in a value is a line break). The font is Resources/Localization/&lt;Lang&gt; as a Font.
    /// </summary>
    public class LocalizationManager : ILocalizationManager, IMgr
    {
        IAssetManager assetMgr;
        eUIType uiType;
        eLanguage m_lang = Const.APP_LANG;
        Dictionary<string, string> m_strs;

        public LocalizationManager(IAssetManager _assetMgr, eUIType _uiType)
        {
            assetMgr = _assetMgr;
            uiType = _uiType;
        }

        public void Init()
        {
            SetLanguage(m_lang);
        }

        public bool IsInited()
        {
            return m_strs != null;
        }

        public bool CanSkip()
        {
            return false;
        }

        public void Dispose()
        {
            m_strs = null;
        }

        public void SetLanguage(eLanguage t)
        {
            m_lang = t;
            m_strs = new Dictionary<string, string>();
            TextAsset txt = assetMgr.LoadFromResource<TextAsset>(eAssetType.Localization, t.ToString());
            if (txt == null)
            {
                Debug.LogWarning("No localization table for " + t);
                return;
            }
            string[] lines = txt.text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                int n = lines[i].IndexOf('=');
                if (n > 0)
                {
                    m_strs[lines[i].Substring(0, n).Trim()] = lines[i].Substring(n + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
            }
        }

        /// <summary>
        /// A key missing from the table comes back as itself, so it shows on screen.
        /// </summary>
        public string GetStr(string k)
        {
            string s;
            return m_strs.TryGetValue(k, out s) ? s : k;
        }

        public Font GetFont()
        {
            return assetMgr.LoadFromResource<Font>(eAssetType.Localization, m_lang.ToString());
        }
    }
}
