/*
 * Displays one shop entry. SetData stores the ShopItemData and uses it to choose the reward icon,
 * the name, the free badge, the purchased mask and a background sprite by equipment level.
 * Clicking the button opens the buy dialog with the stored data, and the button is disabled once
 * the item has been bought. ShopItemData carries a slot index, the reward and the owning
 * ShopWindow, and it is the payload passed to that dialog.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    private ShopItemData shopItemData;

    public Button shopBtn;
    public Text ItemName;

    public GameObject freeObject;
    
    public Image BG;
    public RawImage rewardMask;

    public RawImage rewardImage;
    public RawImage rewardBG;

    public Texture2D expTexture;
    public Texture2D coinTexture;
    public Texture2D diamondTexture;
    public Texture2D equipTexture;
    public Texture2D gemstoneTexture;
    public Texture2D gemstonePiecesTexture;
    public Texture2D EquipmentPiecesTexture;
    public Texture2D AdvTicketTexture;

    public Sprite whiteTex;
    public Sprite greenTex;
    public Sprite blueTex;
    public Sprite purpleTex;
    public Sprite orangeTex;
    public Sprite redTex;

    /// <summary>
    /// Can be called again on the same instance when the shop refreshes. Each call resets the
    /// listener, mask, badge, name and icon.
    /// </summary>
    public void SetData(ShopItemData data, bool alreadyBuy)
    {
        shopItemData = data;
        shopBtn.interactable = !alreadyBuy;
        // Clearing the listeners first stops repeated SetData calls from stacking click handlers,
        // which would open the dialog several times.
        shopBtn.onClick.RemoveAllListeners();
        shopBtn.onClick.AddListener(OnShopItemClick);
        RewardData shopData = data.rewardData;
        rewardMask.gameObject.SetActive(alreadyBuy);
        freeObject.gameObject.SetActive(data.rewardData.isFree);
        string equipTexturePath = "";
        Texture2D rewardTexture = null;
        // Starts with the reward's own name. The fixed equipment and fixed gemstone cases replace
        // it with the name from the config.
        ItemName.text = shopData.Name;

        switch (shopData.rewardEnum)
        {
            case RewardEnum.exp:
                rewardTexture = expTexture;
                break;
            case RewardEnum.diamond:
                rewardTexture = diamondTexture;
                break;
            case RewardEnum.coin:
                rewardTexture = coinTexture;
                break;
            case RewardEnum.equipment:
                rewardTexture = equipTexture;
                break;
            // Looks up the config entry whose Id equals equipOrGemstoneId, and takes both the icon
            // path and the display name from that entry. The id needs to exist in the equipment
            // config, because the result is used without a null check.
            case RewardEnum.fixedEquipment:
                var equipmentData =
                    SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Where(item =>
                        item.Id == shopData.equipOrGemstoneId).FirstOrDefault();
                equipTexturePath = equipmentData.equipTexture;
                ItemName.text = equipmentData.name;
                rewardTexture = ResourceManager.Instance.LoadIcon(equipTexturePath);
                break;
            case RewardEnum.gemstone:
                rewardTexture = gemstoneTexture;
                break;
            // Works the same way as the fixed equipment case, but uses the gemstone config, which
            // matches on its lowercase id field.
            case RewardEnum.fixedGemstone:
                var gemstoneData = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item =>
                    item.id == shopData.equipOrGemstoneId).FirstOrDefault();
                equipTexturePath = gemstoneData.gemstoneTexture;
                rewardTexture = ResourceManager.Instance.LoadIcon(equipTexturePath);
                ItemName.text = gemstoneData.name;
                break;
            case RewardEnum.equipPieces:
                rewardTexture = EquipmentPiecesTexture;
                break;
            case RewardEnum.gemstonePieces:
                rewardTexture = gemstonePiecesTexture;
                break;
            // All four ticket kinds share one texture.
            case RewardEnum.gameCopyTicket:
            case RewardEnum.resetPropertyTicket:
            case RewardEnum.resetSkillTicket:
            case RewardEnum.extraLotteryTicket:
                rewardTexture = AdvTicketTexture;
                break;
            // Unlisted reward kinds leave rewardTexture null, so the image is cleared rather than
            // keeping the previous icon.
            default:
                break;
        }

        rewardImage.texture = rewardTexture;

        // There is no default branch here, so a level outside these six keeps whatever sprite BG
        // already had from an earlier SetData.
        switch (shopData.equipmentLevel)
        {
            case EquipmentLevelEnum.White:
                BG.sprite = whiteTex;
                break;
            case EquipmentLevelEnum.Green:
                BG.sprite = greenTex;
                break;
            case EquipmentLevelEnum.Blue:
                BG.sprite = blueTex;
                break;
            case EquipmentLevelEnum.Purple:
                BG.sprite = purpleTex;
                break;
            case EquipmentLevelEnum.Orange:
                BG.sprite = orangeTex;
                break;
            case EquipmentLevelEnum.Red:
                BG.sprite = redTex;
                break;
        }
    }

    /// <summary>
    /// Passes the whole ShopItemData to the dialog, including its owning shopWindow.
    /// </summary>
    private void OnShopItemClick()
    {
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.BuyShopItemDialog,shopItemData);
    }
}

public class ShopItemData
{
    public int index;
    public RewardData rewardData;
    public ShopWindow shopWindow;
}
