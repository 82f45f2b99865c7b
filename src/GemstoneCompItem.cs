/*
 * Drives one row of the gem composite dialog. It shows the gem's current tier next to the tier it
 * would become, the owned count against the CompCount needed, and the cost. It also colours the
 * next-tier quality. SetData fills the row and wires the button, and a click passes the row's
 * Gemstone to the supplied callback. Gems at tier 13 or above get a blanked row with a hidden
 * button.
 */
#region Using Directives
using UnityEngine;
using UnityEngine.UI;
#endregion

public class GemstoneCompItem : MonoBehaviour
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
    /// <summary>
    /// 饰品框背景
    /// </summary>
    public Image FrameBg;
    /// <summary>
    /// Shows the value from GetGemstoneCompCost for the next composite step.
    /// </summary>
    public Text GemstoneCompCost;
    /// <summary>
    /// 宝石图片
    /// </summary>
    public RawImage CurrentGemstoneIcon;
    /// <summary>
    /// 底板图片
    /// </summary>
    public Image CurrentBG;
    /// <summary>
    /// 宝石名文本
    /// </summary>
    public Text CurrentGemstoneName;
    /// <summary>
    /// 数量文本
    /// </summary>
    public Text GemstoneCountText;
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
    /// 宝石合成界面
    /// </summary>
    private GemstoneCompositeDialog GemstoneCompositeDialog;

    /// <summary>
    /// 选中宝石的事件
    /// </summary>
    private System.Action<Gemstone> SelectClickAction;

    /// <summary>
    /// 穿戴宝石界面
    /// </summary>
    private SelectGemstonePanel SelectGemstonePanel;

    /// <summary>
    /// 合成所需数量
    /// </summary>
    private int CompCount = 3;

    /// <summary>
    /// 设置宝石数据
    /// </summary>
    /// <param name="gemstone"></param>
    /// <param name="selectClickAction"></param>
    public void SetData(Gemstone gemstone, System.Action<Gemstone> selectClickAction, GemstoneCompositeDialog gemstoneCompositeDialog)
    {
        this.Gemstone = gemstone;
        this.GemstoneCompositeDialog = gemstoneCompositeDialog;
        // A null gem, a gem with no info, or id -1 counts as empty and goes to the else branch.
        if (Gemstone != null && Gemstone.GetGemstoneInfo() != null && Gemstone.GetId() != -1)
        {
            // Tier 13 is the cap; at or above it the row's text is cleared and its button is
            // unwired and hidden.
            if (gemstone.GetGemstoneCompLevel() >= 13)
            {
                Debug.LogError("已达到宝石合成最高等级");
                GemstoneName.text = "";
                GemstoneText.text = "";
                CurrentGemstoneName.text = "";
                GemstoneCountText.text = "";
                GemstoneCompCost.text = "";
                SelectGemstonBtn.onClick.RemoveAllListeners();
                SelectGemstonBtn.gameObject.SetActive(false);
                return;
            }
            //宝石名称
            GemstoneName.text = string.Format("{0}阶{1}", gemstone.GetGemstoneCompLevel() + 1, Gemstone.GetName());
            //宝石图标
            GemstoneIcon.texture = Gemstone.GetTexture();
            //宝石描述
            GemstoneText.text = gemstone.GetGemstoneDescribe(gemstone.GetGemstoneCompLevel() + 1);
            // The labels above show the next tier, which is the composite level plus one.
            Debug.LogError("Gemstone.GetGemstoneLevelEnum():" + Gemstone.GetGemstoneCompLevel());

            //设置宝石颜色
            SetGemstonColor(Gemstone.GetGemstoneLevelEnum() + 1);

            this.CurrentGemstoneIcon.texture = Gemstone.GetTexture();
            // The current side shows the level without +1. For example, level 4 shows "4阶…" here
            // and "5阶…" in GemstoneName.
            this.CurrentGemstoneName.text = string.Format("{0}阶{1}", gemstone.GetGemstoneCompLevel(), Gemstone.GetName());

            // The owned count is printed against CompCount. For example, 2 owned gives "2/3". This
            // method only displays the numbers and makes no comparison.
            string str = string.Format("{0}/{1}", gemstone.GetGemstoneInfo().count.ToString(), this.CompCount.ToString());

            this.GemstoneCountText.text = str;
            this.GemstoneCompCost.text = gemstone.GetGemstoneCompCost().ToString();
        }
        else
        {
            // The empty branch only resets these fields. CurrentGemstoneName, GemstoneCountText
            // and GemstoneCompCost keep what an earlier call wrote.
            GemstoneIcon.texture = DefaultTexture;
            GemstoneName.text = "";
            GemstoneText.text = "空";
            GemstoneName.color = Color.white;
            BG.sprite = whiteTex;
        }

        // The button is rewired in both the filled and the empty case. The tier-cap branch returns
        // before this point, so the button stays hidden until a later SetData with a lower tier.
        SelectClickAction = selectClickAction;
        SelectGemstonBtn.onClick.RemoveAllListeners();
        SelectGemstonBtn.onClick.AddListener(SelectClickCallback);
        SelectGemstonBtn.gameObject.SetActive(true);

    }

    /// <summary>
    /// 设置宝石颜色
    /// </summary>
    /// <param name="equipmentLevelEnum"></param>
    private void SetGemstonColor(EquipmentLevelEnum equipmentLevelEnum)
    {
        // Red, both the colour and the sprite, is the fallback for any quality with no case below.
        Color color = new Color(1, 0, 0, 1);

        //框
        BG.sprite = redTex;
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
                color = new Color(0.91f, 0.33f, 0.12f);
                BG.sprite = orangeTex;
                break;
            case EquipmentLevelEnum.Red:
                color = new Color(1, 0, 0, 1);
                BG.sprite = redTex;
                break;
            default:
                break;
        }

        // The frame and the name always share the chosen colour.
        this.FrameBg.color = color;
        GemstoneName.color = color;
    }

    /// <summary>
    /// 选择宝石点击事件回调
    /// </summary>
    private void SelectClickCallback()
    {
        // Passes the Gemstone from the last SetData. That can be null when the row was shown
        // empty.
        this.SelectClickAction?.Invoke(Gemstone);
    }
}
