// Stand-in for xLua's generated wrappers and interface bridges that
// src/XLua/CSObjectWrap/XLua_Gen_Initer_Register__.cs registers (no Lua VM: they do nothing).
using System;

namespace XLua.CSObjectWrap
{
    public class SystemObjectWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineObjectWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineVector2Wrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineVector3Wrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineVector4Wrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineQuaternionWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineColorWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineRayWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineBoundsWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineRay2DWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineTimeWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineGameObjectWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineComponentWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineBehaviourWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineTransformWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineResourcesWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineTextAssetWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineKeyframeWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineAnimationCurveWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineAnimationClipWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineMonoBehaviourWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineParticleSystemWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineSkinnedMeshRendererWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineRendererWrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineWWWWrap { public static void __Register(IntPtr L) { } }
    public class SystemCollectionsGenericList_1_SystemInt32_Wrap { public static void __Register(IntPtr L) { } }
    public class UnityEngineDebugWrap { public static void __Register(IntPtr L) { } }
    public class TutorialBaseClassWrap { public static void __Register(IntPtr L) { } }
    public class TutorialTestEnumWrap { public static void __Register(IntPtr L) { } }
    public class TutorialDrivenClassWrap { public static void __Register(IntPtr L) { } }
    public class TutorialDrivenClassTestEnumInnerWrap { public static void __Register(IntPtr L) { } }
    public class TutorialICalcWrap { public static void __Register(IntPtr L) { } }
    public class TutorialDrivenClassExtensionsWrap { public static void __Register(IntPtr L) { } }
    public class PririToUILuaPanelWrap { public static void __Register(IntPtr L) { } }
    public class PririToUILuaPanelComWrap { public static void __Register(IntPtr L) { } }

    /// <summary>
    /// The bridges xLua generates also implement the interface they are named for and forward its
    /// calls to the Lua table; these two implement no interface, so neither can be cast to
    /// IEnumerator or CSCallLuaItfD.
    /// </summary>
    public class SystemCollectionsIEnumeratorBridge : LuaBase
    {
        public SystemCollectionsIEnumeratorBridge(int reference, LuaEnv luaenv) : base(reference, luaenv) { }
        public static LuaBase __Create(int reference, LuaEnv luaenv) { return new SystemCollectionsIEnumeratorBridge(reference, luaenv); }
    }
    public class CSCallLuaItfDBridge : LuaBase
    {
        public CSCallLuaItfDBridge(int reference, LuaEnv luaenv) : base(reference, luaenv) { }
        public static LuaBase __Create(int reference, LuaEnv luaenv) { return new CSCallLuaItfDBridge(reference, luaenv); }
    }
}
