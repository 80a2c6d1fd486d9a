/// <summary>
/// Audio contract covering music by name, sounds whose autoDestroy defaults to true, volume, and an
/// enable switch.
/// </summary>
public interface IAudioManager : IMgr
{
	void PlayMusic(string name);
	void StopMusic(string name);

	void PlaySound(string name, bool autoDestroy = true);

	void SetVol(float v);

	float GetVol();

	void SetEnable(bool flag);
}
