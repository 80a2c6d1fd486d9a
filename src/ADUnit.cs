/// <summary>
/// One ad unit of a handler: WaitToLoad, Loading on Preload, Ready once loaded, Showing once shown.
/// </summary>
public class ADUnit
{
    public eADUnitState state;
    public BaseADHandler handler;
    public string unitId;

    public ADUnit(BaseADHandler hdr, string id)
    {
        handler = hdr;
        unitId = id;
        handler.AddLoadedCb(OnLoaded);
        handler.AddShowCb(OnShow);
    }

    protected virtual void OnShow(string id, bool flag)
    {
        state = eADUnitState.Showing;
    }

    protected virtual void OnLoaded(string id, bool flag)
    {
        state = eADUnitState.Ready;
    }

    public virtual void Dispose()
    {
        handler.RemoveLoadedCb(OnLoaded);
        handler.RemoveShowCb(OnShow);
    }

    public virtual void Preload()
    {
        state = eADUnitState.Loading;
    }
}
