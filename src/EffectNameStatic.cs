/*
 * Maps effect kinds to resource names by joining a folder prefix with an entry from a per-kind
 * name list. Most getters pick an entry at random; the projectile getter picks by level and the
 * blast getter by id. The returned strings are used by EffectFactory both as asset paths and as
 * pool keys.
 */
using PririTo;
using System.Collections.Generic;
using UnityEngine;

public class EffectNameStatic {

    /// <summary>
    /// Projectile variants; only index 0 and index 1 are ever chosen, by
    /// GetRandProjectileNameWithLv.
    /// </summary>
    private static List<string> PROJECTILE_NAME = new List<string>()
    {
        "projectile_1",
        "projectile_4"
    };

    /// <summary>
    /// Blast names ordered so that id n maps to entry n-1, which gives valid ids 1 through 20.
    /// </summary>
    private static List<string> BLAST_NAME = new List<string>()
    {
        "blast_1",
        "blast_2",
        "blast_3",
        "blast_4",
        "blast_5",
        "blast_6",
        "blast_7",
        "blast_8",
        "blast_9",
        "blast_10",
        "blast_11",
        "blast_12",
        "blast_13",
        "blast_14",
        "blast_15",
        "blast_16",
        "blast_17",
        "blast_18",
        "blast_19",
        "blast_20"

    };

    private static List<string> MUZZLE_NAME = new List<string>()
    {
        "vfx_Muzzle_Fire_Mobile"
    };

    private static List<string> MERGEEFFECT_NAME = new List<string>()
    {
        "MergeEff"
    };

    private static List<string> GETEXPERIENCEEFFECT_NAME = new List<string>()
    {
        "GetExperienceEffect"
    };

    private static List<string> PACKAGEEFFECT_NAME = new List<string>()
    {
        "PackageEffect"
    };

    private static List<string> GETCOINEFFECT_NAME = new List<string>()
    {
        "GetCoinEffect"
    };

    private static List<string> GETCOINEFFECTBLAST_NAME = new List<string>()
    {
        "CoinBlastEff"
    };

    private static List<string> RECYCLEEFFECT_NAME = new List<string>()
    {
        "RecycleEffect"
    };

    /// <summary>
    /// Folder prefixes prepended to the names; all UI effect kinds share UIEFF_PATH.
    /// </summary>
    private const string PROJECTILE_PATH = "Projectile/";

    private const string BLAST_PATH = "BlastEffect/";

    private const string MUZZLE_PATH = "Muzzle/";

    private const string UIEFF_PATH = "UiEffect/";


    public static string GetRandProjectileName()
    {
        // The integer Random.Range excludes its upper bound, so the index stays in 0..Count-1.
        // Every list with one entry therefore always yields that entry.
        return PROJECTILE_PATH + PROJECTILE_NAME[UnityEngine.Random.Range(0, PROJECTILE_NAME.Count)];
    }

    /// <summary>
    /// Level 18 gives "Projectile/projectile_4", and every other level, including values outside
    /// 1..10, gives "Projectile/projectile_1".
    /// </summary>
    public static string GetRandProjectileNameWithLv(int lv)
    {
        int index = 0;
        if (lv >= 1 && lv <= 10)
        {
            index = 0;
        }else if (lv == 18)
        {
            index = 1;
        }
        else
        {
            index = 0;
        }

        return PROJECTILE_PATH + PROJECTILE_NAME[index];
    }

    /// <summary>
    /// Out-of-range ids log an error and return null instead of throwing. For example, id 3 returns
    /// "BlastEffect/blast_3".
    /// </summary>
    public static string GetBlastName(int id)
    {
        if (id < 1 || id > BLAST_NAME.Count)
        {
            Debug.LogError("爆炸特效等级出错");
            return null;
        }
        return BLAST_PATH + BLAST_NAME[id-1];
    }

    public static string GetRandMuzzleName()
    {
        return MUZZLE_PATH + MUZZLE_NAME[UnityEngine.Random.Range(0, MUZZLE_NAME.Count)];
    }


    public static string GetRandMergeEffectName()
    {
        return UIEFF_PATH + MERGEEFFECT_NAME[UnityEngine.Random.Range(0, MERGEEFFECT_NAME.Count)];
    }

    public static string GetRandGetExperienceEffectName()
    {
        return UIEFF_PATH + GETEXPERIENCEEFFECT_NAME[UnityEngine.Random.Range(0, GETEXPERIENCEEFFECT_NAME.Count)];
    }

    public static string GetRandPackageEffect()
    {
        return UIEFF_PATH + PACKAGEEFFECT_NAME[UnityEngine.Random.Range(0, PACKAGEEFFECT_NAME.Count)];
    }

    public static string GetRandGetCoinEffect()
    {
        return UIEFF_PATH + GETCOINEFFECT_NAME[UnityEngine.Random.Range(0, GETCOINEFFECT_NAME.Count)];
    }

    public static string GetRandGetCoinBlastEffect()
    {
        return UIEFF_PATH + GETCOINEFFECTBLAST_NAME[UnityEngine.Random.Range(0, GETCOINEFFECTBLAST_NAME.Count)];
    }

    public static string GetRandRecycleEffect()
    {
        return UIEFF_PATH + RECYCLEEFFECT_NAME[UnityEngine.Random.Range(0, RECYCLEEFFECT_NAME.Count)];
    }
}
