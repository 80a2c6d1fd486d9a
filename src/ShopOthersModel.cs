/*
 * Lazily created singleton whose constructor loads two sprite sets from the Shop resources, so the
 * first read of inst does the loading. Each set has as many sprites as the matching SaveStatic
 * array has elements. Sprites are keyed by index from 0, while the file names count from 1.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 广告，加收益，降低升级提示
/// </summary>
public class ShopOthersModel {

	//加收益图片集（id，image）
	public Dictionary<int,Sprite> prefabAddOfflineImg;
	//降低升级图片集（id，image）
	public Dictionary<int,Sprite> prefabReduceCostImg;

    const string SHOP_PATH = "Shop/";
    const string ADDOFFLINE_NAME = "earning_lv";
    const string REDUCECOST_NAME = "discount_lv";

    private static ShopOthersModel shopOthersModel;
	private ShopOthersModel()
	{
		InitAddRevenue ();
		InitReduceCost ();
	}

	//实例化属性（因为类初始化时加载一遍实在太耗内存了）
	public static ShopOthersModel inst {
		get {
			if (shopOthersModel == null) {
				shopOthersModel = new ShopOthersModel ();
			}
			return shopOthersModel;
		}
	}

	//加收益Id初始化
	private void InitAddRevenue ()
	{
		prefabAddOfflineImg = new Dictionary<int,Sprite> ();
		int[] saveData = SaveStatic.GetAddOfflineShopAdArray ();
		// Index 0 loads "Shop/earning_lv1", index 1 loads "Shop/earning_lv2", and so on. Only the
		// array's length is used, not its values.
		for (int i = 0; i < saveData.Length; i++) {
			//img
			Sprite sprite = Mgr.assetMgr.LoadFromResource<Sprite> (eAssetType.Texture, SHOP_PATH+ADDOFFLINE_NAME + (i + 1));
			prefabAddOfflineImg.Add (i, sprite);
		}
	}
	//降低升级提示ID初始化
	private void InitReduceCost ()
	{
		prefabReduceCostImg = new Dictionary<int,Sprite> ();
		int[] saveData = SaveStatic.GetReduceCostShopAdArray ();
		for (int i = 0; i < saveData.Length; i++) {
			//img
			Sprite sprite = Mgr.assetMgr.LoadFromResource<Sprite> (eAssetType.Texture, SHOP_PATH + REDUCECOST_NAME + (i + 1));
			prefabReduceCostImg.Add (i, sprite);
		}
	}
}
