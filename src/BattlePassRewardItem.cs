/*
 * Draws one battle pass reward cell. It picks an icon from the reward kind and a background tint
 * and frame from the reward's equipmentLevel. It then turns the mask and selection marker on or
 * off. To do that, it reads the index UserManager stores for the free or ad list, looks up that
 * entry's passIndex, and compares it with this cell's position. The icon and name come from the
 * reward data. For fixed equipment or fixed gemstones, they come from the matching config entry
 * instead.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BattlePassRewardItem : MonoBehaviour
{
    public RawImage rewardImage;
    public RawImage rewardBG;
    public RawImage colorImage;
    public GameObject rewardMask;
    public Image SelectImage;

    public Text ItemName;

    public Text CurrentIndex;

    public Texture2D expTexture;
    public Texture2D coinTexture;
    public Texture2D diamondTexture;
    public Texture2D equipTexture;
    public Texture2D gemstoneTexture;
    public Texture2D gemstonePiecesTexture;
    public Texture2D EquipmentPiecesTexture;
    public Texture2D AdvTicketTexture;

    public Texture2D whiteTexture;
    public Texture2D greenTexture;
    public Texture2D blueTexture;
    public Texture2D purpleTexture;
    public Texture2D orangeTexture;
    public Texture2D redTexture;


    /// <summary>
    /// index is the cell's 1-based position as passed by the row container. isFree chooses which
    /// reward list and which stored UserManager index drive the mask.
    /// </summary>
    public void SetData(BattlePassRewardData data, RectTransform parent, bool isFree, int index)
    {
        CurrentIndex.text = data.passIndex.ToString();
        Texture2D Image = null;
        var Texture = "";
        var rewardData = data.rewardData;
        // The default name from the reward data is overwritten below for fixed equipment and fixed
        // gemstones.
        ItemName.text = rewardData.Name;
        switch (rewardData.rewardEnum)
        {
            case RewardEnum.exp:
                Image = expTexture;
                break;
            case RewardEnum.diamond:
                Image = diamondTexture;
                break;
            case RewardEnum.coin:
                Image = coinTexture;
                break;
            case RewardEnum.equipment:
                Image = equipTexture;
                break;
            case RewardEnum.fixedEquipment:
                // The first equipment config entry whose Id equals equipOrGemstoneId supplies the
                // icon name, loaded through ResourceManager, and the display name.
                var equipment = SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Where(item => item.Id == rewardData.equipOrGemstoneId).FirstOrDefault();
                Texture = equipment.equipTexture;
                ItemName.text = equipment.name;
                Image = ResourceManager.Instance.LoadIcon(Texture);
                break;
            case RewardEnum.gemstone:
                Image = gemstoneTexture;
                break;
            case RewardEnum.fixedGemstone:
                // Same lookup as fixed equipment, but against the gemstone config by id.
                var gemstone = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == rewardData.equipOrGemstoneId).FirstOrDefault();
                Texture = gemstone.gemstoneTexture;
                Image = ResourceManager.Instance.LoadIcon(Texture);
                ItemName.text = gemstone.name;
                break;
            case RewardEnum.equipPieces:
                Image = EquipmentPiecesTexture;
                break;
            case RewardEnum.gemstonePieces:
                Image = gemstonePiecesTexture;
                break;
            // All four ticket kinds share one icon.
            case RewardEnum.gameCopyTicket:
            case RewardEnum.resetPropertyTicket:
            case RewardEnum.resetSkillTicket:
            case RewardEnum.extraLotteryTicket:
                Image = AdvTicketTexture;
                break;
        }
        // A reward kind with no case above leaves Image null, so the icon texture is cleared.
        rewardImage.texture = Image;
        // new Color() is transparent black. A level with no case keeps that tint and leaves the
        // frame texture as it was.
        Color color = new Color();
        switch (data.rewardData.equipmentLevel)
        {
            case EquipmentLevelEnum.White:
                color = Color.white;
                colorImage.texture = whiteTexture;
                break;
            case EquipmentLevelEnum.Green:
                color = Color.green;
                colorImage.texture = greenTexture;
                break;
            case EquipmentLevelEnum.Blue:
                color = Color.blue;
                colorImage.texture = blueTexture;
                break;
            case EquipmentLevelEnum.Purple:
                color = new Color(0.54f, 0.35f, 0.51f);
                colorImage.texture = purpleTexture;
                break;
            case EquipmentLevelEnum.Orange:
                color = new Color(0.87f, 0.47f, 0.03f);
                colorImage.texture = orangeTexture;
                break;
            case EquipmentLevelEnum.Red:
                color = new Color(0.83f, 0.38f, 0.38f, 1);
                colorImage.texture = redTexture;
                break;
        }

        rewardBG.color = color;
        // UserManager returns a position inside freeReward or adReward, with -1 meaning no entry.
        // The passIndex at that position is the highest cell shown masked and selected. For
        // example, if the stored index points to an entry with passIndex 6, cells 1 to 6 are
        // marked and cell 7 is not.
        var selectIndex = 0;
        if(isFree)
        {
            selectIndex = Singleton<UserManager>.Instance.GetFreeBattlePassIndex();
            if(selectIndex!= -1)
            {
                var rewardIndex = SingletonMono<RewardManager>.Instance.battlePassConfig.freeReward[selectIndex].passIndex;
                rewardMask.SetActive(rewardIndex >= index);
                SelectImage.gameObject.SetActive(rewardIndex >= index);
            }
            else
            {
                rewardMask.SetActive(false);
                SelectImage.gameObject.SetActive(false);
            }
            
            // Returning here keeps the free branch from also running the ad lookup.
            return;
        }
        else
        {
            selectIndex = Singleton<UserManager>.Instance.GetADBattlePassIndex();
            if (selectIndex != -1)
            {
                var rewardIndex = SingletonMono<RewardManager>.Instance.battlePassConfig.adReward[selectIndex].passIndex;
                // This logs through the error channel each time an ad cell with a stored index is
                // drawn.
                Debug.LogError("ADIndex:" + selectIndex + " " + rewardIndex);
                rewardMask.SetActive(rewardIndex >= index);
                SelectImage.gameObject.SetActive(rewardIndex >= index);
            }
            else
            {
                rewardMask.SetActive(false);
                SelectImage.gameObject.SetActive(false);
            }
        }
    }
}
