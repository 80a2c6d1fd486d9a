/*
 * Update contract: lists local files as UpdateFile entries, or checks and updates them with
 * progress and error callbacks.
 */
using System;
using System.Collections.Generic;
using PririTo;


public interface IUpdateManager : IMgr
{
	void CheckAllLocalFiles(Action<List<UpdateFile>> finishCb, Action<string> errorCb);
	void CheckAndUpdateFiles(Action finishCb, Action<float> progressCb, Action<string> errorCb);
}
