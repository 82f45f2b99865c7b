/*
 * A detail popup for one gem inside the package window. SetData fills the icon, the name with its
 * current tier, the description and the quality name, and colours the name by quality. The close
 * button hides the popup and clears the window's selected item. The composite button opens the
 * composite dialog with the gem shown here.
 */
#region Using Directives
using TMPro;
using UnityEngine;
using UnityEngine.UI;
#endregion

public class GemstoneInfoPanel : MonoBehaviour
{
    public PackagePageWindow pageWindow;
    /// <summary>
    /// 图片
    /// </summary>
    public RawImage Icon;
    /// <summary>
    /// 名称文本
    /// </summary>
    public TextMeshProUGUI Name;
    public TextMeshProUGUI PropertyItem;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button CloseBtn;
    /// <summary>
    /// 当前宝石
    /// </summary>
    public Gemstone Gemstone;
    /// <summary>
    /// 宝石品质文本
    /// </summary>
    public Text QualityText;
    /// <summary>
    /// 宝石合成按钮
    /// </summary>
    public Button GemstoneCompositeBtn;


    // Start is called before the first frame update
    void Start()
    {
        // These listeners are added once in Start and removed in OnDestroy, so toggling the object
        // on and off does not stack them.
        CloseBtn.onClick.AddListener(CloseWindow);

        this.GemstoneCompositeBtn.onClick.AddListener(GemstoneCompositeClick);
    }

    private void OnDestroy()
    {
        this.CloseBtn.onClick.RemoveListener(CloseWindow);
        this.GemstoneCompositeBtn.onClick.RemoveListener(GemstoneCompositeClick);
    }
    private void OnDisable()
    {
        // The gem is dropped whenever the popup is disabled. A composite click before the next
        // SetData therefore sends null.
        this.Gemstone = null;
    }
    /// <summary>
    /// 设置宝石数据
    /// </summary>
    /// <param name="gemstone"></param>
    public void SetData(Gemstone gemstone)
    {
        this.Gemstone = gemstone;
        Icon.texture= gemstone.GetTexture();
        // Shows the current tier as stored, with no +1. The composite row shows the next tier.
        Name.text = string.Format("{0}阶{1}", gemstone.GetGemstoneCompLevel(), gemstone.GetName()); 
        this.SetGemstoneColor();
        PropertyItem.text = gemstone.GetGemstoneDescribe();
        QualityText.text = Singleton<EquipmentLevelTransform>.Instance.EquipmentLevelName(gemstone.GetGemstoneLevelEnum());
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void CloseWindow()
    {
        this.gameObject.SetActive(false);
        this.pageWindow.SelectGoodItem = null;
    }

    /// <summary>
    /// 设置宝石颜色
    /// </summary>
    private void SetGemstoneColor()
    {
        // new Color() is transparent black (0,0,0,0), which any quality not listed below keeps.
        Color color=new Color();
        switch (this.Gemstone.GetGemstoneLevelEnum())
        {
            case EquipmentLevelEnum.White:
                color = Color.white;
                break;
            case EquipmentLevelEnum.Green:
                color = Color.green;
                break;
            case EquipmentLevelEnum.Blue:
                color = Color.blue;
                break;
            case EquipmentLevelEnum.Purple:
                color = new Color(1, 0, 1, 1);
                break;
            case EquipmentLevelEnum.Orange:
                color = new Color(0.87f, 0.47f, 0.03f);

                break;
            case EquipmentLevelEnum.Red:
                color = Color.red;

                break;

        }
        this.Name.color = color;

    
    }

    /// <summary>
    /// 宝石合成点击回调
    /// </summary>
    public void GemstoneCompositeClick()
    {
        // Passes the gem set by the last SetData to the dialog.
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.GemstoneCompositeDialog, Gemstone);
    }

}
