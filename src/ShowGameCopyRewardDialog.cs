/*
 * Summarises a GameCopyTotalReward passed as dialog data, one line per nonzero gain, and offers a
 * reward-ad double. With nothing gained it shows a fixed message and hides the double button. The
 * ad callback hands the nonzero coin, diamond, experience, equipment-piece and gemstone-piece
 * amounts to RewardManager once more, then hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGameCopyRewardDialog : DialogBase
{
    public Button okBtn;
    public Text rewardText;

    public Button doubleRewardBtn;
    private GameCopyTotalReward gameCopyTotalReward;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        gameCopyTotalReward = (GameCopyTotalReward)data;
        // Each term is empty for a zero gain; the equipment and gemstone lines appear if either
        // the whole count or the piece count is nonzero and then show both, so 0 equipment with 3
        // pieces still prints the line.
        rewardText.text =       (gameCopyTotalReward.coinGain      !=  0 ? @"金币:"           + gameCopyTotalReward.coinGain          + "\n" : "")
        +                       (gameCopyTotalReward.diamondGain   !=  0 ? "钻石:"            + gameCopyTotalReward.diamondGain       + "\n" : "")
        +                       (gameCopyTotalReward.experienceGain!=  0 ? "经验:"            + gameCopyTotalReward.experienceGain    + "\n" : "")
        +                       (gameCopyTotalReward.equipmentCount!=  0 || gameCopyTotalReward.equipmentPieceCount != 0 ? "装备:" + gameCopyTotalReward.equipmentCount + " 装备碎片:"  + gameCopyTotalReward.equipmentPieceCount + "\n" : "")
+                       (gameCopyTotalReward.gemstoneCount !=  0 || gameCopyTotalReward.gemstonePieceCount  != 0 ? "宝石:" + gameCopyTotalReward.gemstoneCount + " 宝石碎片:" + gameCopyTotalReward.gemstonePieceCount + "\n" : "");

        // All gains zero leaves the concatenation empty, which selects the no-reward branch.
        if (string.IsNullOrEmpty(rewardText.text))
        {
            rewardText.text = "未获得任何奖励";           
            doubleRewardBtn.gameObject.SetActive(false);
        }else
        {
            rewardText.text = "挑战副本共获得如下奖励： \n"+rewardText.text;            
            doubleRewardBtn.gameObject.SetActive(true);
        }


        okBtn.onClick.AddListener(HideDialog);
        doubleRewardBtn.onClick.AddListener(OnClickDoubleReward);
    }


    public override void OnDialogExit()
    {
        base.OnDialogExit();
        okBtn.onClick.RemoveListener(HideDialog);
        doubleRewardBtn.onClick.RemoveListener(OnClickDoubleReward);
    }

    /// <summary>
    /// Empty override: nothing runs here, base.OnDialogBreathe included.
    /// </summary>
    public override void OnDialogBreathe()
    {

    }

    public void OnClickDoubleReward()
    {
        // OnADCallback is passed as the ad callback with this dialog's placement constant.
        AdvertisementManager.Instance.LoadRewardAd(OnADCallback,AdvertisementConst.FuBenShuangBei);
    }

    public void OnADCallback()
    {       
        // Each grant is skipped at zero; equipmentCount and gemstoneCount are not granted here,
        // only their piece counts.
        if (gameCopyTotalReward.coinGain != 0)
        {
            SingletonMono<RewardManager>.Instance.GenerateCoinReward(gameCopyTotalReward.coinGain );
        }
        if (gameCopyTotalReward.diamondGain != 0)
        {
            SingletonMono<RewardManager>.Instance.GenerateDiamondReward(gameCopyTotalReward.diamondGain );
        }
        if (gameCopyTotalReward.experienceGain != 0)
        {
            SingletonMono<RewardManager>.Instance.GenerateExperienceReward( gameCopyTotalReward.experienceGain );
        }
        if (gameCopyTotalReward.equipmentPieceCount != 0)
        {
            SingletonMono<RewardManager>.Instance.GenerateEquipmentPieceReward( gameCopyTotalReward.equipmentPieceCount );
        }
        if (gameCopyTotalReward.gemstonePieceCount != 0)
        {
            SingletonMono<RewardManager>.Instance.GenerateGemstonePieceReward( gameCopyTotalReward.gemstonePieceCount );
        }
        HideDialog();
    }
}
