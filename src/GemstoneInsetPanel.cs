/*
 * The gem inset panel for one equipment column. RefreshInfo first writes one effect line per slot
 * plus a set-bonus line, then redraws each GemstoneFrameItem. A click on a locked socket opens
 * UnlockGemstonePanel with UnlockGemstone as its callback. A click on an unlocked socket opens the
 * window's SelectGemstonePanel. UnlockGemstone changes the column and redraws the panel.
 */
#region Using Directives
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
#endregion

public class GemstoneInsetPanel : MonoBehaviour
{
    /// <summary>
    /// 宝石属性列表
    /// </summary>
    public List<Text> GemstonePropertyList;
    /// <summary>
    /// 退出。
    /// </summary>
    public Button CloseBtn;
    /// <summary>
    /// 宝石物体列表
    /// </summary>
    public List<GemstoneFrameItem> gemstoneFrameItems;
    /// <summary>
    /// 背包界面
    /// </summary>
    public PackagePageWindow PackagePageWindow;
    /// <summary>
    /// 是否解锁宝石
    /// </summary>
    public UnlockGemstonePanel UnlockGemstonePanel;
    /// <summary>
    /// 装备栏
    /// </summary>
    private EquipmentColumn EquipmentColumn;
    /// <summary>
    /// 当前选中序号
    /// </summary>
    int selectIndex;


    /// <summary>
    /// 设置显示数据
    /// </summary>
    /// <param name="equipmentColumn"></param>
    public void SetData(EquipmentColumn equipmentColumn)
    {
        this.EquipmentColumn = equipmentColumn;
        // Removing before adding keeps repeated SetData calls from stacking the close handler.
        this.CloseBtn.onClick.RemoveListener(this.ClosePanel);
        this.CloseBtn.onClick.AddListener(this.ClosePanel);

        RefreshInfo();
    }
    public void RefreshInfo()
    {
        this.SetGemstonePropertys();
        this.SetGemstone();
    }
    /// <summary>
    /// 设置宝石属性
    /// </summary>
    private void SetGemstonePropertys()
    {
        // Slot count comes from lockGemstone. The set-bonus text is written to
        // GemstonePropertyList.Last() after the loop, so that entry must lie past the slots or it
        // replaces the last slot's line.
        for (int i = 0; i < this.EquipmentColumn.lockGemstone.Count; i++)
        {
            // A slot counts as filled when gemstoneName is non-empty. The id is not checked here.
            if (this.EquipmentColumn.gemstones.Count > i && !string.IsNullOrEmpty(this.EquipmentColumn.gemstones[i].gemstoneName))
            {
                var gemstoneData = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == EquipmentColumn.gemstones[i].id).First();
                // The multiplier is the larger of CompositeLevel and level. For example,
                // valuePerLevel 0.02 with levels 3 and 5 gives 0.02 × 5 × 100 = 10, which is
                // passed into the describe format.
                GemstonePropertyList[i].text =string.Format(gemstoneData.describe, gemstoneData.valuePerLevel * Mathf.Max( this.EquipmentColumn.gemstones[i].CompositeLevel, (int)this.EquipmentColumn.gemstones[i].level,this.EquipmentColumn.gemstones[i].CompositeLevel) * 100);
             }
            else
            {
                GemstonePropertyList[i].text = "无效果";
            }
        }
        // Uses the shared set template only to read its description.
        IBuff gemstonBuff = Singleton<GemstoneBuffManager>.Instance.GetGemstoneBuff(this.EquipmentColumn.gemstones);
        if (gemstonBuff != null)
        {
            GemstonePropertyList.Last().text = gemstonBuff.GetBuffDescribe();
        }
        else
        {
            GemstonePropertyList.Last().text = "无";
        }
    }

    /// <summary>
    /// 设置宝石列表
    /// </summary>
    private void SetGemstone()
    {
        for (int i = 0; i < this.EquipmentColumn.lockGemstone.Count; i++)
        {
            // gemstoneFrameItems needs an entry for every slot.
            gemstoneFrameItems[i].SetData(EquipmentColumn, i, GemstoneItemClick,GetGemstonUnlockLevel(i));
        }
    }
    /// <summary>
    /// 获得宝石解锁等级
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private int GetGemstonUnlockLevel(int index)
    {
        return PackagePageWindow.currentSelectPlayer.placementPlayerControlInfo.GetEquipmentColumnUnlockLevel(this.EquipmentColumn.equipmentEnum, index);
    }

    /// <summary>
    /// 宝石物体点击回调
    /// </summary>
    /// <param name="gemstone"></param>
    /// <param name="isLook"></param>
    /// <param name="index"></param>
    private void GemstoneItemClick(Gemstone gemstone, bool isLook, int index)
    {
        if (isLook)
        {
            this.UnlockGemstonePanel.gameObject.SetActive(true);
            // The index is stored before the unlock panel is shown, because UnlockGemstone takes
            // no arguments and reads selectIndex.
            selectIndex = index;
            this.UnlockGemstonePanel.SetData(UnlockGemstone);
        }
        else
        {
            this.PackagePageWindow.SelectGemstonePanel.gameObject.SetActive(true);
                this.PackagePageWindow.SelectGemstonePanel.SetData(gemstone);
        }

    }
    /// <summary>
    /// 解锁宝石格子
    /// </summary>
    private void UnlockGemstone()
    {
        // Only clears the lock flag on this column object, then redraws both the property lines
        // and the sockets.
        this.EquipmentColumn.lockGemstone[selectIndex] = false;
        RefreshInfo();
    }
    
    /// <summary>
    /// 关闭界面
    /// </summary>
    private void ClosePanel()
    {
        this.gameObject.SetActive(false);
    }
}
