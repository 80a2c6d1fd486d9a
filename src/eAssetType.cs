/// <summary>
/// Asset categories that the load and cache calls take to tell assets apart.
/// </summary>
public enum eAssetType
{
	Prefab,
	Text,
	Character,
	Effect,
	Texture,
	Audio,
	Anim,
	UI,
	AssetBundle,
	Localization,
	Shader,
	UpdateFile,
	Framework,
}
