/*
 * Player settings save data, and InitDefault turns vibration, sound effects and background music
 * on.
 */
using PririTo;

public class SettingInfo : BaseSaveInfo
{
    public bool vibrate;//震动
    public bool sound;//音效
    public bool bgm;//背景音乐

    public SettingInfo() { }

    public override void InitDefault()
    {
        vibrate = true;
        bgm = true;
        sound = true;
    }

}
