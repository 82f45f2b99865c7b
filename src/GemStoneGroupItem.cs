/*
 * Shows each gem slot of one equipment column as a texture and shows the column's refine level as
 * a "+N" label. Slots are painted in two passes: the first marks each slot filled or empty, and
 * the second paints locked slots over that result. The refine label is hidden when the level is
 * zero or less.
 */
#region Using Directives
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#endregion

public class GemStoneGroupItem : MonoBehaviour
{
    /// <summary>
    /// 图片列表
    /// </summary>
    public List<RawImage> images;
    /// <summary>
    /// 锁定纹理
    /// </summary>
    public Texture LockTexture;
    /// <summary>
    /// 以镶嵌纹理
    /// </summary>
    public Texture AlreadyMosaic;
    /// <summary>
    /// 未镶嵌纹理
    /// </summary>
    public Texture NoMosaic;
    /// <summary>
    /// 装备栏
    /// </summary>
    private EquipmentColumn EquipmentColumn;

    public Text RefineLevel;

    public Texture HpTexture;

    public Texture ArmorTexture;

    public Texture SunderArmorTexture;

    public Texture MagicArmorTexture;

    public Texture SunderMagicArmorTexture;

    public Texture CureAdditionTexture;

    public Texture CriticalHoldoutTexture;



    /// <summary>
    /// 设置宝石界面数据
    /// </summary>
    /// <param name="equipmentColumn"></param>
    public void SetData(EquipmentColumn equipmentColumn)
    {
        this.EquipmentColumn = equipmentColumn;
        // Slot i is painted on images[i], so images needs at least as many entries as gemstones
        // has. An id of -1 marks an empty slot.
        for (int i = 0; i < this.EquipmentColumn.gemstones.Count; i++)
        {
            if(equipmentColumn.gemstones[i].id!=-1)
            {
                Gemstone gemstone= new Gemstone();
                gemstone.SetGemstoneInfo(this.EquipmentColumn.gemstones[i]);
                images[i].texture= AlreadyMosaic;
            }
            else
            {
                images[i].texture = NoMosaic;
            }
        }

        // This runs after the fill pass, so for the same index LockTexture replaces whichever fill
        // texture was set.
        for(int i = 0;i<equipmentColumn.lockGemstone.Count; i++)
        {
            if(equipmentColumn.lockGemstone[i])
            {
                images[i].texture = LockTexture;
            }
        }
        // For example, a strengthenCount of 3 shows "+3". Zero or a negative count hides the
        // label.
        if (equipmentColumn.strengthenCount > 0)
        {
            RefineLevel.gameObject.SetActive(true);
            RefineLevel.text = $"+{equipmentColumn.strengthenCount}";
        }
        else
        {
            RefineLevel.gameObject.SetActive(false);
        }
    }
}
