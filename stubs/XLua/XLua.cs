// Stand-in for xLua (Tencent): the runtime types src names. No Lua VM is served, so nothing is
// registered or called.
using System;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum)]
    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No)
        {
        }
    }

    public class LuaEnv
    {
        /// <summary>
        /// The initer is dropped here, while xLua stores it and runs it for every LuaEnv it
        /// constructs.
        /// </summary>
        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer)
        {
        }
    }

    public class ObjectTranslator
    {
        public void DelayWrapLoader(Type type, Action<IntPtr> loader)
        {
        }

        public void AddInterfaceBridgeCreator(Type type, Func<int, LuaEnv, LuaBase> creator)
        {
        }
    }

    public abstract class LuaBase : IDisposable
    {
        protected LuaBase(int reference, LuaEnv luaenv)
        {
        }

        public virtual void Dispose()
        {
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }
    }
}
