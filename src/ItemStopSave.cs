/// <summary>
/// 保存道具停止的ID记录【临时在模块完成前存储在内存中，没有进行 模块/存档 交互】
/// </summary>
public class ItemStopSave
{
    /// <summary>
    /// 大炮的编号ID，在道具列表中的ID序列
    /// </summary>
    public int idItemCom;
    public ItemType itemType;
    public int idItemStopCom;
}
