/*
 * Plays the game's music and sound clips by name through the base AudioManager, checking the saved
 * sound setting before each sound effect. Music volume is kept apart from effect volume by
 * matching each AudioSource object's name against bgmName. SetBGMVol changes only sources with
 * that name, and the overridden SetVol changes every other source. PlayBGM records the name before
 * playing, so the following SetBGMVol finds the music source, then applies the saved music setting
 * as full or zero volume.
 */
using UnityEngine;
using PririTo;

public class GameAudioManager : AudioManager {

	private float bgmVol; //音乐音量，因为音效的音量不能影响音乐

    public GameAudioManager (IAssetManager _assetMgr, ISaveManager _saveMgr) : base(_assetMgr, _saveMgr) {

	}

	private string bgm="BGM_Normal";
	private string backwards = "Backwards";
	private string buttonPress = "ButtonPress";
	private string buyClip = "BuyClip";
	private string chestExplode = "ChestExplode";
	private string explodeCoins = "ExplodeCoins";
    private string levelUp = "LevelUp";
    private string unlock = "Unlock";

	private string bgmName = string.Empty;

	/// <summary>
	/// 设置背景音乐音量
	/// </summary>
	/// <param name="v"></param>
	public void SetBGMVol(float v) {
		// Looks up the scene's AudioSources on every call, so sources created later still get the
		// volume.
		var audios = GameObject.FindObjectsOfType<AudioSource>();
		for(int i = 0; i < audios.Length; i++) {
			if (audios[i].name.Equals(bgmName)) {
				bgmVol = v;
				audios[i].volume = bgmVol;
			} 
		}
	}

    public override void SetVol(float v) {
		var audios = GameObject.FindObjectsOfType<AudioSource>();
		for(int i = 0; i < audios.Length; i++) {
			if (!audios[i].name.Equals(bgmName)) {
				audios[i].volume = v;
			}
		}
	}

	/// <summary>
	/// 播放背景音乐
	/// </summary>
	public void PlayBGM(){
		bgmName = bgm;
        PlayMusic (bgm);
		//不能影响背景音乐的音量大小，所以另外记录
		SetBGMVol (SaveStatic.GetBgm() == true ? 1 : 0);
	}

	public void PlayUnlock(){
		if (SaveStatic.GetSound()) {
			PlaySound (unlock, true);
		}
	}

    public void PlayLevelUp() {
		if (SaveStatic.GetSound()) {
			PlaySound (levelUp, true);
		}
	}

	public void PlayExplodeCoins(){
		if (SaveStatic.GetSound()) {
			PlaySound (explodeCoins, true);
		}
	}

	public void PlayChestExplode(){
		if (SaveStatic.GetSound()) {
			PlaySound (chestExplode, true);
		}
	}

	public void PlayBuyClip(){
		if (SaveStatic.GetSound()) {
			PlaySound (buyClip, true);
		}
	}

	public void PlayButtonPress(){
		if (SaveStatic.GetSound()) {
			PlaySound (buttonPress, true);
		}
	}

	public void PlayBackwards(){
		if (SaveStatic.GetSound()) {
			PlaySound (backwards, true);
		}
	}
}
