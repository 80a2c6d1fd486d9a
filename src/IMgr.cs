/// <summary>
/// Lifecycle contract that each manager interface here extends: init, ready check, skippable flag,
/// and dispose.
/// </summary>
public interface IMgr
{
	void Init();
	bool IsInited();
	bool CanSkip();
	void Dispose();
}
