/*
 * Draws one gem socket on the inset panel. A locked socket shows the level that unlocks it. An
 * unlocked socket shows the gem icon with a quality-coloured frame, or a default icon when empty.
 * SetData wraps the column's slot info in a new Gemstone and records the lock flag and index. A
 * click reports those three values to the callback given by the panel. OnDisable drops all click
 * listeners, so SetData must run again before the button responds.
 */
#region Using Directives
using System;
using UnityEngine;
using UnityEngine.UI;
#endregion

public class GemstoneFrameItem : MonoBehaviour
{
    /// <summary>
    /// 锁定字符串
    /// </summary>
    public Text LockText;
    /// <summary>
    /// 图片图标
    /// </summary>
    public RawImage ImageIcon;
    /// <summary>
    /// 默认图标
    /// </summary>
    public Texture DefaultIcon;
    /// <summary>
    /// 点击事件按钮
    /// </summary>
    public Button ClickBtn;
    /// <summary>
    /// 底图片
    /// </summary>
    public Image GemstoneBg;
    /// <summary>
    /// 饰品框
    /// </summary>
    public Image FramIcon;
    /// <summary>
    /// 宝石
    /// </summary>
    private Gemstone Gemstone;
    /// <summary>
    /// 宝石按钮事件回调
    /// </summary>
    private Action<Gemstone, bool, int> ClickAction;
    /// <summary>
    /// 是否锁定
    /// </summary>
    private bool IsLook=false;
    /// <summary>
    /// 挂载点序号
    /// </summary>
    private int Index;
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
    /// 设置数据
    /// </summary>
    /// <param name="equipmentColumn"></param>
    /// <param name="index"></param>
    /// <param name="action"></param>
    public void SetData(EquipmentColumn equipmentColumn, int index, Action<Gemstone, bool, int> action,int level)
    {
        // A fresh wrapper is made on each call, so the click always reports the slot's current
        // info.
        this.Gemstone = new Gemstone();
        Index = index;
        this.Gemstone.SetGemstoneInfo(equipmentColumn.gemstones[index]);
        // Both gemstones and lockGemstone must contain index.
        IsLook = equipmentColumn.lockGemstone[index];
        LockText.gameObject.SetActive(IsLook);
        ImageIcon.gameObject.SetActive(!IsLook);
        ClickAction = action;
        // The quality background is hidden when the socket is locked. The empty check below hides
        // it for an empty socket too.
        this.GemstoneBg.gameObject.SetActive(!IsLook);
        if (this.Gemstone.GetGemstoneInfo() == null || this.Gemstone.GetId() == -1)
        {
            ImageIcon.texture = DefaultIcon;
            this.GemstoneBg.gameObject.SetActive(false);
        }
        else
        {
            ImageIcon.texture = this.Gemstone.GetTexture();
            this.SetColor(this.Gemstone.GetGemstoneLevelEnum());
        }

        if (IsLook)
        {
            // Levels above 99 are split into a 转 count and a level within it. For example, 150
            // gives ceil(150/99)-1 = 1 and 150%99 = 51, which shows "1转51级". 198 gives 1 and
            // remainder 0, which shows as 99.
            if (level>99)
            {
                LockText.text = $"{(Mathf.CeilToInt(level/99f)-1)}转{(level%99==0?99: level % 99)}级{"\n"}解锁";
            }
            else
            {
                LockText.text = $"{level}级{"\n"}解锁";
            }
        }

        LockText.gameObject.SetActive(IsLook);
        ImageIcon.gameObject.SetActive(!IsLook);

        // SetData runs again on each refresh while active, so the old callback is removed first.
        ClickBtn.onClick.RemoveListener(ClickBtnCallback);
        ClickBtn.onClick.AddListener(ClickBtnCallback);
    }
    /// <summary>
    /// 物体失效
    /// </summary>
    private void OnDisable()
    {
        // Clears every listener on the button, not only ClickBtnCallback. The next SetData adds it
        // back.
        ClickBtn.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// 回调点击按钮
    /// </summary>
    private void ClickBtnCallback()
    {
        // Reports the lock state and index captured by the last SetData.
        ClickAction?.Invoke(Gemstone,this.IsLook, Index);
    }
    /// <summary>
    /// 设置颜色
    /// </summary>
    /// <param name="equipmentLevelEnum"></param>
    private void SetColor(EquipmentLevelEnum equipmentLevelEnum)
    {

        // There is no default case. A quality that is not listed leaves the previous frame colour
        // and sprite in place.
        switch (equipmentLevelEnum)
        {
            case EquipmentLevelEnum.White:
                this.FramIcon.color = Color.white;
                this.GemstoneBg.sprite = whiteTex;
                break;
            case EquipmentLevelEnum.Green:
                this.FramIcon.color = Color.green;
                this.GemstoneBg.sprite = greenTex;
                break;
            case EquipmentLevelEnum.Blue:
                this.FramIcon.color = Color.blue;
                this.GemstoneBg.sprite = blueTex;
                break;
            case EquipmentLevelEnum.Purple:
                this.FramIcon.color = new Color(1, 0, 1, 1);
                this.GemstoneBg.sprite = purpleTex;
                break;
            case EquipmentLevelEnum.Orange:
                this.FramIcon.color = new Color(0.91f, 0.33f, 0.12f);
                this.GemstoneBg.sprite = orangeTex;
                break;
            case EquipmentLevelEnum.Red:
                this.FramIcon.color = Color.red;
                this.GemstoneBg.sprite = redTex;
                break;

        }
    }
}
