/*
 * Save contract keyed by type T: initialise, save, load, locate the path, and check existence.
 */
using UnityEngine;

public interface ISaveManager : IMgr
{
	void InitData<T>() where T : BaseSaveInfo, new();
	void Save<T>(T data);
	T Load<T>() where T : new();
	string GetPath<T>();
	bool IsExist<T>();
}
