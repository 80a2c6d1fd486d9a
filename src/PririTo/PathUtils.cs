using System;
using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// Where a downloadable resource lives: one folder per eAssetType, under persistentDataPath on
    /// the device and under WEB_ROOT on the resource server (the setting RESOURCE_SERVER_URL, by
    /// default this machine).
    /// </summary>
    public static class PathUtils
    {
        public static string WEB_ROOT => Environment.GetEnvironmentVariable("RESOURCE_SERVER_URL") ?? "http://127.0.0.1:8080/";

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
