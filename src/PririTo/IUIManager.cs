/*
 * UI manager contract: panels are added, fetched and closed by type, or added by name to return a
 * GameObject. It also covers Lua panel closing, masks, clearing everything, the UI camera, and
 * layer counts.
 */
using UnityEngine;

namespace PririTo
{
   	public interface IUIManager : IMgr
    {
        T Add<T>() where T : UIObject, new();
		T Get<T>() where T : UIObject;
        void Close<T>(bool force = false) where T : UIObject;

		GameObject Add(string name);
		GameObject Add(string name, int layer);
		void CloseLuaPanel(string name);

        void AddMask(UIObject uiObj);
        void CloseMask(UIObject uiObj);

		void ClearAll();

		Camera GetUICam();

		int GetCurrentUILayer();
		int GetTotalUILayer();
	}
}
