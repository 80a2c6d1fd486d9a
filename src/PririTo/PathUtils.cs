using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// Where a downloadable resource lives: one folder per eAssetType, under persistentDataPath on
    /// the device and under WEB_ROOT on the resource server.
    /// </summary>
    public static class PathUtils
    {
        public const string WEB_ROOT = "http://YOUR_RESOURCE_SERVER/";

        public static string GetResourceLocalPath(eAssetType type, string name)
        {
            return GetResourceLocalPath(type + "/" + name);
        }

        public static string GetResourceWebPath(eAssetType type, string name)
        {
            return GetResourceWebPath(type + "/" + name);
        }

        public static string GetResourceLocalPath(string relPath)
        {
            return Application.persistentDataPath + "/" + relPath;
        }

        public static string GetResourceWebPath(string relPath)
        {
            return WEB_ROOT + relPath;
        }
    }
}
