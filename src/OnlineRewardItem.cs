/*
 * Draws one reward: its name, an icon chosen by reward type, and a background sprite chosen by the
 * reward's equipment level.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineRewardItem : MonoBehaviour
{
    private RewardData data;

    public Image BG;
    public RawImage rewardImage;
    public RawImage rewardBG;
    public Text RewardName;

    /// <summary>
    /// Icon textures per reward type, picked by SetData's first switch.
    /// </summary>
    public Texture2D expTexture;
    public Texture2D coinTexture;
    public Texture2D diamondTexture;
    public Texture2D equipTexture;
    public Texture2D gemstoneTexture;
    public Texture2D gemstonePiecesTexture;
    public Texture2D EquipmentPiecesTexture;
    public Texture2D AdvTicketTexture;

    /// <summary>
    /// Background sprites per equipment level, white through red, picked by SetData's second
    /// switch.
    /// </summary>
    public Sprite whiteTex;
    public Sprite greenTex;
    public Sprite blueTex;
    public Sprite purpleTex;
    public Sprite orangeTex;
    public Sprite redTex;

    public void SetData(RewardData rewardData)
    {
        data = rewardData;

        // Stays null for any reward type not listed below.
        Texture2D rewardIcon = null;

        // Name is set before the type check, so it shows even when no icon matches.
        RewardName.text = rewardData.Name;

        switch (rewardData.rewardEnum)
        {
            case RewardEnum.exp:
                rewardIcon = expTexture;
                break;
            case RewardEnum.diamond:
                rewardIcon = diamondTexture;
                break;
            case RewardEnum.coin:
                rewardIcon = coinTexture;
                break;
            case RewardEnum.equipment:
                rewardIcon = equipTexture;
                break;
            case RewardEnum.gemstone:
                rewardIcon = gemstoneTexture;
                break;
            case RewardEnum.equipPieces:
                rewardIcon = EquipmentPiecesTexture;
                break;
            case RewardEnum.gemstonePieces:
                rewardIcon = gemstonePiecesTexture;
                break;
            // Fixed equipment and fixed gemstone share the icons of plain equipment and gemstone.
            case RewardEnum.fixedEquipment:
                rewardIcon = equipTexture;
                break;
            case RewardEnum.fixedGemstone:
                rewardIcon = gemstoneTexture;
                break;
            // All four ticket types share one icon.
            case RewardEnum.gameCopyTicket:
            case RewardEnum.resetPropertyTicket:
            case RewardEnum.resetSkillTicket:
            case RewardEnum.extraLotteryTicket:
                rewardIcon = AdvTicketTexture;
                break;
        }
        // Assigned even when null, which clears an icon left from an earlier reward.
        rewardImage.texture = rewardIcon;
        // Unlike the icon, the background is not reset: a level outside the six listed keeps the
        // sprite from the previous SetData.
        switch (rewardData.equipmentLevel)
        {
            default:
                break;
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
}
