/*
 * Sends each request in a coroutine on SupportBehavior.inst; when it ends, errCb gets the error
 * text or cb gets the reply body as text. Requests are not tracked, so none can be stopped and
 * Dispose has nothing to do.
 */
using System;
using System.Collections;
using UnityEngine.Networking;

namespace PririTo
{
    /// <summary>
    /// HTTP requests whose reply text (or error) comes back through callbacks.
    /// </summary>
    public class WebManager : IWebManager, IMgr
    {
        public void Init()
        {
        }

        public bool IsInited()
        {
            return true;
        }

        public bool CanSkip()
        {
            return false;
        }

        public void Dispose()
        {
        }

        public void SendWebRequest(string url, Action<string> cb, Action<string> errCb)
        {
            SendWebRequest(UnityWebRequest.Get(url), cb, errCb);
        }

        /// <summary>
        /// Any prepared request, such as a POST, runs through the same coroutine as the GET built
        /// from a url.
        /// </summary>
        public void SendWebRequest(UnityWebRequest req, Action<string> cb, Action<string> errCb)
        {
            SupportBehavior.inst.StartCoroutine(RunRequest(req, cb, errCb));
        }

        IEnumerator RunRequest(UnityWebRequest req, Action<string> cb, Action<string> errCb)
        {
            yield return req.SendWebRequest();
            if (!string.IsNullOrEmpty(req.error))
            {
                errCb(req.error);
            }
            else
            {
                cb(req.downloadHandler.text);
            }
        }
    }
}
