// Stand-in for the xLua tutorial sample types that the generated registration names and src does
// not define (ICalc and Param1 are in src/Tutorial/TutorialTypes.cs).
namespace Tutorial
{
    public class BaseClass
    {
    }

    public enum TestEnum { }

    public class DrivenClass : BaseClass
    {
        public enum TestEnumInner { }
    }

    public static class DrivenClassExtensions
    {
    }
}

public class CSCallLua
{
    public interface ItfD
    {
    }
}
