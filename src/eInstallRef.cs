/// <summary>
/// Install source; None is -1, so default(eInstallRef) is GP, not None.
/// </summary>
public enum eInstallRef
{
	None = -1,
	GP = 0,
	AD = 1,
}
