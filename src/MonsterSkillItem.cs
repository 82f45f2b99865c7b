/*
 * Shows one enemy skill's icon and name, looked up by skillId in the panel placement skill data
 * (First throws when none match), and its cast weight as a percentage of the total: 1 of total 3
 * shows 33.333%.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MonsterSkillItem : MonoBehaviour
{
    public RawImage skillIcon;
    public Text skillName;
    public Text probText;

    public void SetData(EnemySkillConfig enemySkillConfig, float totalPercentage)
    {
        PanelPlacementSkillData skillConfig = SingletonMono<PanelPlacementSkillManager>.Instance.panelPlacementSkillConfig.panelPlacementSkillDatas
    .Where(item => item.id == enemySkillConfig.skillId).First();
        skillIcon.texture = ResourceManager.Instance.LoadIcon(skillConfig.skillTexture);
        skillName.text = skillConfig.skillName;
        probText.text = (enemySkillConfig.castPercentage / totalPercentage * 100f).ToString("0.###") + "%";
    }
}
