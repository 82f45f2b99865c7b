#region Using Directives
using System;
using UnityEngine;
using UnityEngine.UI;
#endregion

/// <summary>
/// One row in the gem picker list: icon, name, effect, quality and owned count.
/// </summary>
public class GemstoneItem : MonoBehaviour
{

    /// <summary>
    /// 默认图片
    /// </summary>
    public Texture DefaultTexture;
    /// <summary>
    /// 宝石图片
    /// </summary>
    public RawImage GemstoneIcon;
    /// <summary>
    /// 底板图片
    /// </summary>
    public Image BG;
    /// <summary>
    /// 宝石名文本
    /// </summary>
    public Text GemstoneName;
    /// <summary>
    /// 宝石描述文本
    /// </summary>
    public Text GemstoneText;
    /// <summary>
    /// 数量文本
    /// </summary>
    public Text CountText;
    /// <summary>
    /// 等级文本
    /// </summary>
    public Text GemstoneLevelText;
    /// <summary>
    /// 宝石物体
    /// </summary>
    public Gemstone Gemstone;
    /// <summary>
    /// 宝石按钮
    /// </summary>
    public Button SelectGemstonBtn;
    public Button UnSelectGemstonBtn;
    /// <summary>
    /// 饰品框背景
    /// </summary>
    public Image FrameBg;
    /// <summary>
    /// 宝石面白色素材标
    /// </summary>
    public Sprite whiteTex;
    /// <summary>
    /// 宝石面绿色素材标
    /// </summary>
    public Sprite greenTex;
    /// <summary>
    /// 宝石面蓝色素材标
    /// </summary>
    public Sprite blueTex;
    /// <summary>
    /// 宝石面紫色素材标
    /// </summary>
    public Sprite purpleTex;
    /// <summary>
    /// 宝石面橙色素材标
    /// </summary>
    public Sprite orangeTex;
    /// <summary>
    /// 宝石面红色素材标
    /// </summary>
    public Sprite redTex;

    /// <summary>
    /// 选中宝石的事件
    /// </summary>
    private Action<Gemstone> SelectClickAction;

    /// <summary>
    /// 穿戴宝石界面
    /// </summary>
    private SelectGemstonePanel SelectGemstonePanel;

    // Used by the old MosaicEquipmentPanel: selection mark, slot index and owning panel.
    public Image SelectImage;
    public int Index { get; private set; }
    private MosaicEquipmentPanel MosaicEquipmentPanel;

    /// <summary>
    /// 设置宝石数据
    /// </summary>
    /// <param name="gemstone"></param>
    /// <param name="selectClickAction"></param>
    public void SetData(Gemstone gemstone, Action<Gemstone> selectClickAction, Action<Gemstone> unSelectClickAction, SelectGemstonePanel selectGemstonePanel)
    {
        this.Gemstone = gemstone;
        this.SelectGemstonePanel = selectGemstonePanel;
        if (Gemstone != null && Gemstone.GetGemstoneInfo() != null && Gemstone.GetId() != -1)
        {
            //宝石名称
            GemstoneName.text = Gemstone.GetName();
            //宝石图标
            GemstoneIcon.texture = Gemstone.GetTexture();
            //宝石描述
            GemstoneText.text = gemstone.GetGemstoneDescribe();
            //品质
            GemstoneLevelText.text = Singleton<EquipmentLevelTransform>.Instance.EquipmentLevelName(gemstone.GetGemstoneLevelEnum());

            //设置宝石颜色
            SetGemstonColor(Gemstone.GetGemstoneLevelEnum());
        }
        else
        {
            GemstoneIcon.texture = DefaultTexture;
            GemstoneName.text = "";
            GemstoneText.text = "空";
            GemstoneName.color = Color.white;
            BG.sprite = whiteTex;
        }

        SelectClickAction = selectClickAction;
        // Runs in both branches; a null gemstone or one with no info shows an empty count.
        CountText.text = (gemstone != null && gemstone.GetGemstoneInfo() != null) ? gemstone.GetGemstoneInfo().count.ToString() : "";
        // Clearing first keeps reused rows from calling back more than once per click.
        SelectGemstonBtn.onClick.RemoveAllListeners();
        SelectGemstonBtn.onClick.AddListener(SelectClickCallback);
        SelectGemstonBtn.gameObject.SetActive(true);

    }

    /// <summary>
    /// Shows the gem in slot index of MosaicEquipmentPanel; a null or empty gem shows an empty
    /// slot. Clicking selects the slot, then calls selectClickAction.
    /// </summary>
    public void SetData(Gemstone gemstone, Action<Gemstone> selectClickAction, int index, MosaicEquipmentPanel mosaicEquipmentPanel)
    {
        this.Gemstone = gemstone;
        this.Index = index;
        this.MosaicEquipmentPanel = mosaicEquipmentPanel;
        if (gemstone != null && gemstone.GetGemstoneInfo() != null && gemstone.GetId() != -1)
        {
            GemstoneName.text = gemstone.GetName();
            GemstoneIcon.texture = gemstone.GetTexture();
            SetGemstonColor(gemstone.GetGemstoneLevelEnum());
        }
        else
        {
            GemstoneIcon.texture = DefaultTexture;
            GemstoneName.text = "";
            BG.sprite = whiteTex;
        }
        SelectClickAction = selectClickAction;
        SelectImage.gameObject.SetActive(mosaicEquipmentPanel.SelectGemstoneItem == this);
        SelectGemstonBtn.onClick.RemoveAllListeners();
        SelectGemstonBtn.onClick.AddListener(MosaicSelectClickCallback);
        SelectGemstonBtn.gameObject.SetActive(true);
    }

    private void MosaicSelectClickCallback()
    {
        MosaicEquipmentPanel.SelectGemstoneItem = this;
        SelectImage.gameObject.SetActive(true);
        SelectClickCallback();
    }

    /// <summary>
    /// 设置宝石颜色
    /// </summary>
    /// <param name="equipmentLevelEnum"></param>
    private void SetGemstonColor(EquipmentLevelEnum equipmentLevelEnum)
    {
        // An unlisted quality keeps a transparent colour and leaves the old backing sprite.
        Color color=new Color();
        switch (equipmentLevelEnum)
        {
            case EquipmentLevelEnum.White:
                color = Color.white;
                BG.sprite = whiteTex;
                break;
            case EquipmentLevelEnum.Green:
                color = Color.green;
                BG.sprite = greenTex;
                break;
            case EquipmentLevelEnum.Blue:
                color = Color.blue;
                BG.sprite = blueTex;
                break;
            case EquipmentLevelEnum.Purple:
                color = new Color(1, 0, 1);
                BG.sprite = purpleTex;
                break;
            case EquipmentLevelEnum.Orange:
                color=new Color(0.91f, 0.33f, 0.12f);
                BG.sprite = orangeTex;
                break;
            case EquipmentLevelEnum.Red:
                color = new Color(1, 0, 0, 1);
                BG.sprite = redTex;
                break;
        }
        this.FrameBg.color = color;
        GemstoneName.color = color;
    }

    /// <summary>
    /// 选择宝石点击事件回调
    /// </summary>
    private void SelectClickCallback()
    {
        this.SelectClickAction?.Invoke(Gemstone);
    }
}
