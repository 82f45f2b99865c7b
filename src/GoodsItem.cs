/*
 * Renders one inventory slot for either a piece of equipment or a gemstone, and reports clicks
 * back to the page window that owns it. SetItemData is the entry point. It stores the item and the
 * window, then fills the icon, the badges, the rarity frame and the worn marker through the
 * equipment or gemstone branch. Next it restores the selection highlight when the window's current
 * selection matches this item. A button click runs the stored callback and then registers this
 * slot as the window's SelectGoodItem, while OnPointerDown separately times presses to detect
 * double clicks.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class GoodsItem : MonoBehaviour, IPointerDownHandler
{
    public Button GoodBtn;
    public Image BG;
    public RawImage GoodIcom;
    public Texture DefultIcon;
    public GameObject equipLevelBG;
    public TextMeshProUGUI equipLevel;
    public GameObject refineLevelBG;
    public TextMeshProUGUI refineLevel;
    public Text equipemtnType;
    public Image FramIcon;
    public Image WornImage;
    System.Action<GoodsInfo> clickCallback;
    System.Action<GoodsInfo> doubleClick;
    public GoodsInfo goodInfo;    
    public Image SelectImage;
    private float Interval = 0.5f; // 设置双击的时间间隔为0.5秒

    /// <summary>
    /// Time of the press that starts a possible double click; a press within Interval of it counts
    /// as the second click.
    /// </summary>
    private float firstClicked = 0f;
    private float secondClicked = 0f;
    UIBase pageWindow;//设置在设置中初始化

    public Sprite whiteTex, greenTex, blueTex, purpleTex,orangeTex, redTex;
    public Sprite player1, player2, player3, player4;
    public void OnPointerDown(PointerEventData eventData)
    {
        // realtimeSinceStartup ignores Time.timeScale, so the double-click window stays 0.5
        // seconds even while the game is paused or slowed.
        secondClicked = Time.realtimeSinceStartup;

        // 判断两次点击间隔是否在设定时间间隔内
        if (secondClicked - firstClicked < Interval)
        {
            // 双击
            doubleClick?.Invoke(goodInfo);
        }
        else
        {
            // 第一次点击
            firstClicked = secondClicked;
        }
    }

    /// <summary>
    /// Must run before clicks mean anything, because it sets goodInfo, pageWindow and the click
    /// callback that GoodBtnClick and ShowSelect read. On a reused slot it replaces all of these.
    /// </summary>
    public void SetItemData(GoodsInfo good,Action<GoodsInfo> action, UIBase packagePageWindow) 
    {
        goodInfo = good;
        // The frame Image is fetched from this GameObject on every call and replaces any inspector
        // value; SetColor tints it.
        FramIcon = base.GetComponent<Image>();//边框
        pageWindow = packagePageWindow;
        if (equipemtnType != null)
        {
            equipemtnType.gameObject.SetActive(false);//装备在这显示
        }
        // Anything that is not Equipment, null included, goes to the gemstone branch, which shows
        // the empty placeholder when the cast to Gemstone fails.
        if (goodInfo is Equipment)
        {
            SetEquipmentInfo();
        }
        else
        {
            SetGemstoneInfo();
        }

        var pageWindow1 = pageWindow as PackagePageWindow;
        var pageWindow2= pageWindow as BuildEquipmentWindow;
        // The highlight is cleared first, so a reused slot shows it only when one of the checks
        // below matches the current item.
        SelectImage.gameObject.SetActive(false);

        // In the package window the slot is highlighted when the info of this item equals that of
        // the equipment in the comparison panel or of the gemstone in the gemstone panel.
        if (pageWindow1 != null&&pageWindow1.SelectGoodItem!=null)
        {
            if (pageWindow1.EquipmentPanel.ComparedEquipmentPanel.Equipment != null)
            {
                if (pageWindow1.EquipmentPanel.ComparedEquipmentPanel.Equipment?.GetEquipmentInfo() == (goodInfo as Equipment)?.GetEquipmentInfo())
                {
                    ShowSelect();
                }
            }
            if (pageWindow1.GemstoneInfoPanel.Gemstone != null)
            {
                if (pageWindow1.GemstoneInfoPanel.Gemstone?.GetGemstoneInfo() == (goodInfo as Gemstone)?.GetGemstoneInfo())
                {
                    ShowSelect();
                }
            }
        }
        // In the build window only the selected equipment is compared.
        if (pageWindow2 != null && pageWindow2.SelectEquipment!=null)
        {
            if (pageWindow2.SelectEquipment.GetEquipmentInfo()==(goodInfo as Equipment).GetEquipmentInfo())
            {
                ShowSelect();
            }
        }

        clickCallback = action;
        // Clearing all listeners before adding keeps a reused slot from firing handlers once per
        // earlier SetItemData call.
        GoodBtn.onClick.RemoveAllListeners();
        GoodBtn.onClick.AddListener(GoodBtnClick);

    }
    
  
    /// <summary>
    /// For valid equipment (non-null, with info and a non-empty name) it shows the battle score,
    /// texture, rarity colour, type text and worn marker. Otherwise it falls back to the default
    /// icon with a white frame. The refine badge is hidden in both cases.
    /// </summary>
    void SetEquipmentInfo()
    {
        Equipment equipment = goodInfo as Equipment;
        refineLevel.text = "";
        refineLevelBG.gameObject.SetActive(false);
        if (equipment != null && equipment.GetEquipmentInfo() != null && !string.IsNullOrEmpty(equipment.GetName()))
        {
            equipLevelBG.gameObject.SetActive(true);
            // The equipment level badge shows the battle score.
            equipLevel.text = equipment.GetBattleScore().ToString();
            GoodIcom.texture = equipment.GetTexture();            
            SetColor(equipment.GetEquipmentLevelEnum());                      
            if (equipemtnType != null)
            {
                equipemtnType.gameObject.SetActive(true);
                equipemtnType.text = Singleton<TypeTransformText>.Instance.GetEquipmentType(equipment.GetEquipmentEnum(), equipment.GetEquipmentType());
            }
            if (equipment.IsWorn)//显示上锁           
            {
                WornImage.gameObject.SetActive(true);
                SetPlayerGoodsColor(equipment);
            }
            else
            {
                WornImage.gameObject.SetActive(false);
            }            
        }
        else
        {
            equipLevelBG.gameObject.SetActive(false);
            equipLevel.text = "";
            GoodIcom.texture = DefultIcon;
            SetColor(EquipmentLevelEnum.White);
            WornImage.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Maps PlayerWornIndex 0 to 3 onto player1 to player4. Any other index leaves the previous
    /// sprite, which on a reused slot may come from an earlier item.
    /// </summary>
    void SetPlayerGoodsColor(Equipment equipment)
    {
        switch (equipment.GetEquipmentInfo().PlayerWornIndex)
        {
            case 0:
                WornImage.sprite = player1;
                break;
            case 1:
                WornImage.sprite = player2;
                break;
            case 2:
                WornImage.sprite = player3;
                break;
            case 3:
                WornImage.sprite = player4;
                break;
            default:
                break;

        }

    }
    /// <summary>
    /// Sets both the frame tint and the background sprite from the rarity. A value not listed
    /// leaves both unchanged.
    /// </summary>
    void SetColor(EquipmentLevelEnum equipmentLevelEnum)
    {
        switch (equipmentLevelEnum)
        {
            case EquipmentLevelEnum.White:
                FramIcon.color = Color.white;
                BG.sprite = whiteTex;
                break;
            case EquipmentLevelEnum.Green:
                FramIcon.color = Color.green;
                BG.sprite = greenTex;
                break;
            case EquipmentLevelEnum.Blue:
                FramIcon.color = Color.blue;
                BG.sprite = blueTex;
                break;
            case EquipmentLevelEnum.Purple:
                // All channels are divided by 255, giving (1, 0, 1, 1).
                FramIcon.color = new Color(255f / 255f, 0 / 255f, 255f / 255f, 255f / 255f);
                BG.sprite = purpleTex;
                break;
            case EquipmentLevelEnum.Orange:
                // The three-argument Color constructor sets alpha to 1.
                FramIcon.color = new Color(0.91f, 0.33f, 0.12f);
                BG.sprite = orangeTex;
                break;
            case EquipmentLevelEnum.Red:
                FramIcon.color = Color.red;
                BG.sprite = redTex;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The refine badge stays visible for gemstones, even on the empty placeholder, where its text
    /// is blank. An id of -1 is treated the same as a missing gemstone.
    /// </summary>
    void SetGemstoneInfo()
    {       
        equipLevelBG.gameObject.SetActive(false);
        refineLevelBG.gameObject.SetActive(true);
        if (equipemtnType != null)
        {
            equipemtnType.gameObject.SetActive(false);
        }
        Gemstone gemstone = goodInfo as Gemstone;
        if (gemstone!=null&& gemstone.GetGemstoneInfo()!=null&&gemstone.GetId()!=-1)
        {
            equipLevel.text = "";
            // For gemstones the refine badge shows the stack count, not a refine level.
            refineLevel.text = gemstone.GetGemstoneInfo().count.ToString();
            GoodIcom.texture = gemstone.GetTexture();           
            SetColor(gemstone.GetGemstoneLevelEnum());            
        }
        else
        {
            equipLevel.text = "";
            refineLevel.text = "";
            GoodIcom.texture = DefultIcon;
            SetColor(EquipmentLevelEnum.White);
        }      
        WornImage.gameObject.SetActive(false);

    }

    /// <summary>
    /// The callback runs before ShowSelect, so inside it the window's SelectGoodItem still points
    /// at the previous slot unless the callback changes it.
    /// </summary>
    private void GoodBtnClick()
    {
        clickCallback?.Invoke(goodInfo);
        if (goodInfo != null)
        {
            ShowSelect();
        }
    }
    /// <summary>
    /// Equipment is highlighted only when it has info and a non-empty name. Every other item is
    /// highlighted without checks, and the slot becomes SelectGoodItem of whichever window type
    /// owns it.
    /// </summary>
    void ShowSelect()
    {
        var pageWindow1 = pageWindow as PackagePageWindow;
        var pageWindow2 = pageWindow as BuildEquipmentWindow;
        Equipment equipment = goodInfo as Equipment;
        if (equipment != null)
        {
            if (equipment.GetEquipmentInfo() != null && !string.IsNullOrEmpty(equipment.GetName()))
            {
                SelectImage.gameObject.SetActive(true);

                if (pageWindow1 != null)
                {
                    pageWindow1.SelectGoodItem = this;
                }
                if (pageWindow2 != null)
                {
                    pageWindow2.SelectGoodItem = this;
                }
            }
        }
        else
        {
            SelectImage.gameObject.SetActive(true);
            if (pageWindow1 != null)
            {
                pageWindow1.SelectGoodItem = this;
            }
            if (pageWindow2 != null)
            {
                pageWindow2.SelectGoodItem = this;
            }
        }
    }
}
