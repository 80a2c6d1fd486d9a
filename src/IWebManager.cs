/*
 * Web request contract taking a url or a prepared UnityWebRequest, and answering with a string or
 * an error string.
 */
using System;
using UnityEngine.Networking;

public interface IWebManager : IMgr
{
	void SendWebRequest(string url, Action<string> cb, Action<string> errCb);
	void SendWebRequest(UnityWebRequest req, Action<string> cb, Action<string> errCb);
}
