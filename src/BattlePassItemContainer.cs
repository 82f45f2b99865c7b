/*
 * Fills one battle pass row for a 0-based row index. It marks the row as passed once the player's
 * overall wave progress reaches it. Then, for both the free and ad lists, it shows the cell bound
 * to the reward whose pass index equals the row's 1-based position, or hides the cell if none
 * matches.
 */
using System.Linq;
using UnityEngine;

public class BattlePassItemContainer : MonoBehaviour
{
    public int indexaa;
    public GameObject isPass;


    public BattlePassRewardItem freeRewardItem;

    public BattlePassRewardItem adRewardItem;
    public void SetData(int index)
    {
        indexaa = index;
        int beforeStageLevel = Singleton<UserManager>.Instance.GetUserLevelCheckPoint() - 1;
        int beforeWave = Singleton<UserManager>.Instance.GetUserWaveCheckPoint() + 1;
        int countPerLevel = SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage;
        // Overall wave = (level checkpoint - 1) * waves per stage + (wave checkpoint + 1). For
        // example, level 3, wave checkpoint 4 and 10 waves per stage give 2*10 + 5 = 25.
        int currentWave = beforeStageLevel * countPerLevel + beforeWave;

        // Rows are 0-based and pass indices are 1-based, so row 24 counts as passed from wave 25.
        isPass.SetActive(currentWave >= index + 1);
        // Only the first reward with this pass index is used.
        var freeReard = SingletonMono<RewardManager>.Instance.battlePassConfig.freeReward.Where(item => item.passIndex == (index + 1)).FirstOrDefault();
        if(freeReard != null)
        {
            freeRewardItem.gameObject.SetActive(true);
            freeRewardItem.SetData(freeReard, null, true, index + 1);
        }
        else
        {
            freeRewardItem.gameObject.SetActive(false);
        }

        var adReard = SingletonMono<RewardManager>.Instance.battlePassConfig.adReward.Where(item => item.passIndex == (index + 1)).FirstOrDefault();
        if (adReard != null)
        {
            adRewardItem.gameObject.SetActive(true);
            adRewardItem.SetData(adReard, null, false, index+ 1);
        }
        else
        {
            adRewardItem.gameObject.SetActive(false);
        }
    }
}
