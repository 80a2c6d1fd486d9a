using UnityEngine;

public interface IEffectManager : IMgr
{
	/// <summary>
	/// Callers through this interface get 2f for duration when they omit it, whatever default an
	/// implementation declares.
	/// </summary>
	void CreateEffect(string name, Vector3 pos, bool autoDestroy, float duration = 2f);
	void DestroyEffect(GameObject obj);
}
