/*
 * Lazily created singleton that holds the cannon configuration list and three sprite dictionaries
 * keyed by ItemType. Init must run before any lookup. It reads the list from Mgr.protoMgr,
 * registers each configured id with SaveStatic at an owned count of 0, then loads a normal, a big
 * and a lock sprite for every entry. The id and type lookups scan the list in order and return the
 * first match. The remaining methods derive cannon ids from SaveStatic's current item type, using
 * arithmetic or a fixed table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大炮模型
/// </summary>
public class FireworkModel
{
	/// <summary>
	/// Private constructor, so instances come only from inst.
	/// </summary>
	private FireworkModel () {}

	private const string FIREWORK_PATH = "Cannon/";
	private const string BIG_FIREWORK_PATH = "BigCannon/";

	/// <summary>
	/// Backing field for inst; it is created on first read and never cleared.
	/// </summary>
	private static FireworkModel fireworkModel;

	//json中的数据
	public List<FireworkData> fireworkDataList;

    //大炮对象（Prefab）资源字典（type，Image）
    public Dictionary<ItemType, Sprite> prefabImage;
    //大炮对象（Prefab）资源字典（type，Image）
    public Dictionary<ItemType, Sprite> prefabBigImage;
    //炮锁定状态小图片
    public Dictionary<ItemType, Sprite> prefabLockImage;

	//实例化属性（因为类初始化时加载一遍实在太耗内存了）
	public static FireworkModel inst 
	{
		get
		{
			if (fireworkModel == null) 
			{
				fireworkModel = new FireworkModel();
			}
			return fireworkModel;
		}
	}

    public void Init()
    {
		// Stores the list reference from Mgr.protoMgr. The lookups below read it directly, so they
		// throw a NullReferenceException if called before Init.
		fireworkDataList = Mgr.protoMgr.GetData().m_FireworkData;
		for (int i = 0; i < fireworkDataList.Count; i++) 
		{
			// Each configured id is passed to SaveStatic with ownNum 0 on every Init call.
			SaveStatic.AddFireworkList(new Firework{id = fireworkDataList[i].Id, ownNum = 0});
		}
        InitPrefabImage();//预加载存储
        InitPrefabBigImage();
        InitPrefabLockImage();
    }

	/// <summary>
	/// 通过物品类型得到名字
	/// </summary>
	/// <returns> The name with type.</returns>
	public string GetNameWithType(ItemType itemType)
	{
		// Returns PrefabImg, the resource name of the first entry with this type, or null if there
		// is none.
		for (int i = 0; i < fireworkDataList.Count; i++) 
		{
			if(fireworkDataList[i].Type == (int)itemType)
			{
				return fireworkDataList[i].PrefabImg;
			}
		}
		return null;
	}

	/// <summary>
	/// 通过ID得到图片资源
	/// </summary>
	/// <returns> The sprite with id.</returns>
	public Sprite GetSpriteWithId(int id)
	{
		for(int i = 0; i < fireworkDataList.Count; i++)
		{
			if(fireworkDataList[i].Id == id)
			{

				// An id with no entry gives null rather than an exception.
				return prefabImage[(ItemType)fireworkDataList[i].Type];
			}
		}
		return null;
	}

    /// <summary>
    /// 通过ID得到图片资源
    /// </summary>
    /// <returns> The big sprite with id.</returns>
    public Sprite GetBigSpriteWithId(int id)
    {
        for (int i = 0; i < fireworkDataList.Count; i++)
        {
            if (fireworkDataList[i].Id == id)
            {
                return prefabBigImage[(ItemType)fireworkDataList[i].Type];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过ID得到影子图片资源
    /// </summary>
    /// <returns> The shadow sprite with id.</returns>
    public Sprite GetShadowSpriteWithId(int id)
    {
        for (int i = 0; i < fireworkDataList.Count; i++)
        {
            if (fireworkDataList[i].Id == id)
            {
                return prefabLockImage[(ItemType)fireworkDataList[i].Type];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过物品类型得到id
    /// </summary>
    /// <returns> The id with type.</returns>
    public int GetIdWithType(ItemType itemType)
    {
        for (int i = 0; i < fireworkDataList.Count; i++)
        {
            if (fireworkDataList[i].Type == (int)itemType)
            {
                return fireworkDataList[i].Id;
            }
        }
        // Returns 0 when no entry matches, so callers cannot tell a miss from an entry whose Id is
        // 0.
        return 0;
    }

    /// <summary>
    /// 得到可以购买的炮弹ID
    /// </summary>
    /// <returns></returns>
    public int GetCanBuyFireworkId()
    {
        int canBuyFireworkId;
        int type = (int)SaveStatic.GetCurrentItemType();

        // Numeric values of 2 or less map to id 1. Above that, the id is the value minus 2, e.g. 5
        // gives 3.
        if (type <= 2)
        {
            canBuyFireworkId = 1;
        }
        else
        {
            canBuyFireworkId = type - 2;
        }
        return canBuyFireworkId;
    }

    /// <summary>
    /// 计算赠送广告包ID
    /// </summary>
    /// <returns></returns>
    public int GetSendFireworkIdAdPackage()
    {
        int sendFireworkId = -1;

        // Types One to Five share result 0, then pairs and single types map to increasing results,
        // up to 12 for Twenty.
        switch (SaveStatic.GetCurrentItemType())
        {
            case ItemType.One:
            case ItemType.Two:
            case ItemType.Three:
            case ItemType.Four:
            case ItemType.Five:
                sendFireworkId = 0;
                break;
            case ItemType.Six:
            case ItemType.Seven:
                sendFireworkId = 1;
                break;
            case ItemType.Eight:
            case ItemType.Nine:
                sendFireworkId = 2;
                break;
            case ItemType.Ten:
            case ItemType.Eleven:
                sendFireworkId = 3;
                break;
            case ItemType.Twelve:
                sendFireworkId = 4;
                break;
            case ItemType.Thirteen:
                sendFireworkId = 5;
                break;
            case ItemType.Fourteen:
                sendFireworkId = 6;
                break;
            case ItemType.Fifteen:
                sendFireworkId = 7;
                break;
            case ItemType.Sixteen:
                sendFireworkId = 8;
                break;
            case ItemType.Seventeen:
                sendFireworkId = 9;
                break;
            case ItemType.Eighteen:
                sendFireworkId = 10;
                break;
            case ItemType.Nineteen:
                sendFireworkId = 11;
                break;
            case ItemType.Twenty:
                sendFireworkId = 12;
                break;
            // Any type not listed, such as None, leaves the result at -1.
            default:
                break;
        }
        return sendFireworkId;
    }

    /// <summary>
    /// 得到赠送炮弹ID(关联大炮)
    /// </summary>
    /// <returns></returns>
    public int GetSendFireworkId()
    {
        int sendFireworkId;
        int type = (int)SaveStatic.GetCurrentItemType();

        // Values up to 6 give id 1. Above that, integer division raises the id by one for every
        // two steps, e.g. 7 gives 1, 8 gives 2, 9 gives 2 and 10 gives 3.
        if (type <= 6)
        {
            sendFireworkId = 1;
        }
        else
        {
            sendFireworkId = 1 + (type - 6) / 2;
        }
        return sendFireworkId;
    }

    /// <summary>
	/// 得到炮弹名字
	/// </summary>
	/// <returns> The name.</returns>
	public string GetNameWithId(int id)
	{
		// Pads to at least two digits: 7 becomes "No.07", while 123 stays "No.123".
		return "No." + id.ToString ("00");
	}

	/// <summary>
	/// 通过大炮ID得到type
	/// </summary>
	/// <returns> The type with ID.</returns>
	public ItemType GetTypeWithId(int id)
	{
		for (int i = 0; i < fireworkDataList.Count; i++) 
		{
			if(fireworkDataList[i].Id == id)
			{
				return (ItemType)fireworkDataList[i].Type;
			}
		}
		return  ItemType.None;
	}

  //根据关卡数据，读取并保存资源图片
    private void InitPrefabImage()
    {
        // A new dictionary is built on each call. Add throws ArgumentException if two list entries
        // share a Type, so types in the data must be unique.
        prefabImage = new Dictionary<ItemType, Sprite>();
        List<Firework> saveData = SaveStatic.GetFireWorkList();
        for (int i = 0; i < fireworkDataList.Count; i++)
        {
            // The sprite path is "Cannon/" plus the entry's PrefabImg. The big and lock variants
            // below use "BigCannon/", and the same name with "_unlock" appended.
            Sprite sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, FIREWORK_PATH + fireworkDataList[i].PrefabImg);
            prefabImage.Add((ItemType)fireworkDataList[i].Type, sprite);
        }
    }

    //根据关卡数据，读取并保存资源图片
    private void InitPrefabBigImage()
    {
        prefabBigImage = new Dictionary<ItemType, Sprite>();
        List<Firework> saveData = SaveStatic.GetFireWorkList();
        for (int i = 0; i < fireworkDataList.Count; i++)
        {
            Sprite sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, BIG_FIREWORK_PATH + fireworkDataList[i].PrefabImg);
            prefabBigImage.Add((ItemType)fireworkDataList[i].Type, sprite);
        }
    }

    //根据关卡数据，读取并保存资源图片
    private void InitPrefabLockImage()
    {
        prefabLockImage = new Dictionary<ItemType, Sprite>();
        List<Firework> saveData = SaveStatic.GetFireWorkList();
        for (int i = 0; i < fireworkDataList.Count; i++)
        {
            Sprite sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, FIREWORK_PATH + fireworkDataList[i].PrefabImg+"_unlock");
            prefabLockImage.Add((ItemType)fireworkDataList[i].Type, sprite);
        }
    }
}
