/*
 * Language choice plus string lookup by key and a font; Cn is the enum's default value.
 */
using UnityEngine;

public enum eLanguage
{
    Cn,
    En,
    Tw
}

public interface ILocalizationManager : IMgr
{
    void SetLanguage(eLanguage t);
    string GetStr(string k);

    Font GetFont();
}
