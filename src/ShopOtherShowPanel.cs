/*
 * Shows the result of a shop upgrade. Init loads two sprites and wires the confirm button, and
 * ShowReward picks one sprite and a localized message with the percentage for the given upgrade
 * type. The confirm button raises OnCloseShowOtherPanel before closing, so listeners hear of the
 * close while the panel is still open.
 */
using UnityEngine;
using PririTo;

public class ShopOtherShowPanel : UIObject
{
    public ShopOtherShowPanelCom m_panel;

    Sprite shopOtherAddOfflineImg;
    Sprite shopOtherReduceCostImg;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<ShopOtherShowPanelCom>();

        // Both sprites are loaded from resources on every Init, whichever type ShowReward later
        // shows.
        shopOtherAddOfflineImg = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, "Shop/earning_lv2");
        shopOtherReduceCostImg = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, "Shop/discount_lv2");

        m_panel.ShopOtherShowBtn.onClick.AddListener(CloseShowReward);
        openTime = TimeScaleStatic.inst.GetGameTime();
    }

    public override void Close()
    {
        m_panel.ShopOtherShowBtn.onClick.RemoveListener(CloseShowReward);
        base.Close();
    }

    public void ShowReward(ShopTotalItemType sType)
    {
        switch (sType)
        {
            case ShopTotalItemType.AddReward:
                m_panel.ShopOtherShowImg.overrideSprite = shopOtherAddOfflineImg;
                int addOfflineShopLv = SaveStatic.GetAddOfflineShopLv();
                float addShopLvAdd = SaveStatic.GetAddOfflineShopResult(addOfflineShopLv);
                // The saved result is a fraction shown as a whole percent: 0.3 becomes "30%" after
                // the localized prefix.
                m_panel.ShopOtherShowMessage.text = Mgr.localizationMgr.GetStr("ShopOtherShowPanel_Message") + (addShopLvAdd * 100).ToString("0") + "%";
                break;
            case ShopTotalItemType.ReduceCost:
                m_panel.ShopOtherShowImg.overrideSprite = shopOtherReduceCostImg;
                int reduceCostShopLv = SaveStatic.GetReduceCostShopLv();
                float reduceCostShopLvResult = SaveStatic.GetReduceCostShopResult(reduceCostShopLv);
                m_panel.ShopOtherShowMessage.text = Mgr.localizationMgr.GetStr("ShopOtherShowPanel_CostDownMessage") + (reduceCostShopLvResult * 100).ToString("0") + "%";
                break;
            // Any other type leaves the image and message as they were.
            default:
                break;
        }
    }

    private float openTime;
    private void CloseShowReward()
    {
        // Clicks within 0.5 s of Init are ignored, and nothing is triggered or played for them.
        if (TimeScaleStatic.inst.GetGameTime() - openTime < 0.5f)
        {
            return;
        }
        EvtDispatcher.Trigger(Events.OnCloseShowOtherPanel);
        Mgr.audioMgr.PlayBackwards();
        Mgr.uiMgr.Close<ShopOtherShowPanel>(false);
    }
}
