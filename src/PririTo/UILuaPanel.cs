/*
 * A panel whose per-frame and teardown behaviour comes from Lua delegates. Init finds the
 * UILuaPanelCom on the panel's GameObject and registers OnUpdate with a shared update list, and
 * OnUpdate forwards each tick to the Lua update delegate when one is set.
 */
using System;
using XLua;

namespace PririTo
{
    [LuaCallCSharp]
    public class UILuaPanel : UIObject
    {
        private LuaTable scriptEnv;
        string m_name;
        public string name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        private Action m_luaStart;
        private Action m_luaUpdate;
        private Action m_luaDestroy;
        public UILuaPanelCom m_panel;
        public override void Init()
        {
            base.Init();
            m_panel = m_go.GetComponent<UILuaPanelCom>();

            SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
        }

        public void OnUpdate()
        {
            if (this.m_luaUpdate != null)
            {
                this.m_luaUpdate();
            }
        }

        /// <summary>
        /// The Lua destroy hook runs first, while the component and script table are still alive.
        /// The OnUpdate delegate registered in Init is removed before base.Close destroys the
        /// GameObject.
        /// </summary>
        public override void Close()
        {
            if (this.m_luaDestroy != null)
            {
                this.m_luaDestroy();
            }
            m_panel.Dispose();
            if (scriptEnv != null)
            {
                scriptEnv.Dispose();
            }

            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
            base.Close();
        }
    }
}
