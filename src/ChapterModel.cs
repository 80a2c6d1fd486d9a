/// <summary>
/// Maps a level id to a fixed LevelUpReward and returns a constant projectile count. Firework is a
/// plain pair of an id and an owned count, with a copy constructor.
/// </summary>
public class ChapterModel
{
    public static LevelUpReward GetLevelUpRewardById(int id)
    {
        LevelUpReward data = new LevelUpReward();

        switch (id)
        {
            // Ids 3, 4 and 5 set only launcherNum to 1. Id 2 and every id not listed give
            // launcherNum 0 and moneyNum 1.
            case 2:
                data.launcherNum = 0;
                data.moneyNum = 1;
                break;
            case 3:
                data.launcherNum = 1;
                break;
            case 4:
                data.launcherNum = 1;
                break;
            case 5:
                data.launcherNum = 1;
                break;
            default:
                data.launcherNum = 0;
                data.moneyNum = 1;
                break;
        }

        return data;
    }

    /// <summary>
    /// 得到id的子弹数
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetProjectileCountWithId(int lv)
    {
        // Returns 1 for every lv.
        return 1;
    }
}


public class Firework
{
    public int id;
    public int ownNum;
    public Firework(Firework f)
    {
        id = f.id;
        ownNum = f.ownNum;
    }
    public Firework() { }
}
