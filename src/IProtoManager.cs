/// <summary>
/// Manager contract exposing a single DataSources getter.
/// </summary>
public interface IProtoManager : IMgr
{
	DataSources GetData();
}
