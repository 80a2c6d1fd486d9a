/// <summary>
/// Base of the save records; InitDefault fills in first-run values when no save file exists yet.
/// </summary>
public abstract class BaseSaveInfo
{
    public abstract void InitDefault();
}
