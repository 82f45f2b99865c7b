/*
 * Shows one skill's name, level, computed description and upgrade cost for the character selected
 * in CharacterWindow, and lets the player learn or upgrade it with skill points. Learned state is
 * found each time by searching the selected player's skill list for the skill id; a missing entry
 * means the skill is unlearned. Skills whose enum is at or below Debuff_AccurateControl show a
 * percentage and have no cast-probability slider. Later skills show a computed value and an
 * adjustable cast probability. Changes are saved on upgrade and when the panel is disabled.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillDetailsPanel : MonoBehaviour
{
    public CharacterWindow CharacterWindow;
    public TextMeshProUGUI SkillName;
    public Text SkillLevel;
    public TextMeshProUGUI SkillDetails;
    public TextMeshProUGUI UpgradeCost;
    public TextMeshProUGUI UpgradeSkilCost;
    public Button UpgradeBtn;
    public Button CloseBtn;
    public Slider castProb;
    public Text SkillRate;
    private PanelPlacementSkillData skillData;
    public System.Action OnSkillDetailClose;

    public void SetData(PanelPlacementSkillData skillData)
    {
        this.skillData = skillData;
        RefreshData();
    }

    private void OnEnable()
    {
        UpgradeBtn.onClick.AddListener(UpgradeBtnClick);
        CloseBtn.onClick.AddListener(ClosePanel);
        castProb.onValueChanged.AddListener(OnProbValueChange);
    }

    private void OnDisable()
    {
        UpgradeBtn.onClick.RemoveListener(UpgradeBtnClick);
        CloseBtn.onClick.RemoveListener(ClosePanel);
        castProb.onValueChanged.RemoveListener(OnProbValueChange);
        // Saving here keeps cast-probability changes made by dragging the slider, which are
        // otherwise only written in memory.
        Singleton<UserManager>.Instance.Save();
    }

    private void RefreshData()
    {
        PanelPlacementSkillInfo panelPlacementSkillInfo = CharacterWindow.currentSelectPlayer
            .placementSkillInfoList
            .Where(item => item.id == skillData.id).FirstOrDefault();
        SkillName.text = skillData.skillName;
        SkillLevel.text = panelPlacementSkillInfo == null ? "<color=#ff0000>未习得</color>" :
            "<color=#00ff00>Lv:" + panelPlacementSkillInfo.level + "</color>";
        if (skillData.placementSkillEnum <= PlacementSkillEnum.Debuff_AccurateControl)
        {
            SkillDetails.text = 
                string.Format(skillData.describe, panelPlacementSkillInfo != null ? skillData.updatePerValue*100 * (int)panelPlacementSkillInfo.level : skillData.updatePerValue * 100);
        }
        else
        {
            // Multi scales the base by a percentage: base 20, per-level 10 and level 3 give
            // 20*130/100 = 26. Otherwise the result is 20 + 10*3 = 50. An unlearned skill uses the
            // base.
            var originValue = panelPlacementSkillInfo != null ? skillData.caculateMethod ==
                    SkillDescribeCaculateMethodEnum.Multi
                    ? skillData.baseValue * (100 + skillData.updatePerValue *
                    (int) panelPlacementSkillInfo.level) / 100
                    : skillData.baseValue + skillData.updatePerValue *
                    (int) panelPlacementSkillInfo.level
                : skillData.baseValue;
            // Multi results are floored at 5, so 3.2 displays as 5.0.
            originValue = skillData.caculateMethod == SkillDescribeCaculateMethodEnum.Multi
                ? Mathf.Max(5f, originValue)
                : originValue;
            SkillDetails.text = string.Format(skillData.describe,
                originValue.ToString("0.0"));
        }
        UpgradeCost.text = panelPlacementSkillInfo == null ? "学习" : "升级";
        castProb.gameObject.SetActive(panelPlacementSkillInfo != null
            && skillData.placementSkillEnum > PlacementSkillEnum.Debuff_AccurateControl);
        // Assigning a different value fires onValueChanged, which goes through OnProbValueChange
        // and writes the same number back to the skill info.
        castProb.value = panelPlacementSkillInfo == null ? 0 : panelPlacementSkillInfo.castProb;
        SkillRate.gameObject.SetActive(panelPlacementSkillInfo != null 
            && skillData.placementSkillEnum > PlacementSkillEnum.Debuff_AccurateControl);
        SkillRate.text = Math.Round(castProb.value, 2).ToString();
        
        UpgradeSkilCost.text = string.Format("升级需要{0}技能点",
            CaculateSkillLevelUpCount(panelPlacementSkillInfo));
    }

    private void OnProbValueChange(float value)
    {
        var panelSkillInfo = CharacterWindow.currentSelectPlayer
            .placementSkillInfoList
            .Where(item => item.id == skillData.id).FirstOrDefault();
        // The info is null when the skill is unlearned. The label still follows the slider, so
        // 0.456 shows 0.46.
        if (panelSkillInfo != null) panelSkillInfo.castProb = value;
        SkillRate.text = Math.Round(value, 2).ToString();
    }

    void UpgradeBtnClick()
    {
        PanelPlacementSkillInfo panelPlacementSkillInfo = CharacterWindow.currentSelectPlayer
            .placementSkillInfoList
            .Where(item => item.id == skillData.id).FirstOrDefault();
        Debug.LogError("GetRemainingSkill:" + CharacterWindow.currentSelectPlayer.GetRemainingSkill()
            + " CaculateSkillLevelUpCount:" + CaculateSkillLevelUpCount(panelPlacementSkillInfo));
        // The same cost formula drives the cost label and this check, so the shown cost is what is
        // required.
        if (CharacterWindow.currentSelectPlayer.GetRemainingSkill()>=CaculateSkillLevelUpCount(panelPlacementSkillInfo))
        {
            if (panelPlacementSkillInfo == null)
            {
                AddCharacterSkill();
            }
            else
            {
                panelPlacementSkillInfo.level++;
            }
            // Saved at once, then redrawn so the level, cost and slider show the change.
            Singleton<UserManager>.Instance.Save();
            RefreshData();
        }
        else
        {
                ToastManager.Instance.ShowToast("技能点不足");
        }
    }

    private void AddCharacterSkill()
    {
        PanelPlacementSkillInfo panelPlacementSkillInfo = new PanelPlacementSkillInfo();
        panelPlacementSkillInfo.id = skillData.id;
        panelPlacementSkillInfo.level = 1;
        // New skills start at level 1 with an even cast probability of 0.5.
        panelPlacementSkillInfo.castProb = 0.5f;
        CharacterWindow.currentSelectPlayer.placementSkillInfoList.Add(panelPlacementSkillInfo);
    }

    private int CaculateSkillLevelUpCount(PanelPlacementSkillInfo panelPlacementSkillInfo)
    {
        if (panelPlacementSkillInfo == null) return 1;
        Debug.LogError("panelPlacementSkillInfo.level:"+panelPlacementSkillInfo.level);
        // One point per started ten levels: level 9 costs 1, level 10 costs 2 and level 25 costs
        // 3. Learning a skill costs 1.
        return Mathf.FloorToInt((int)panelPlacementSkillInfo.level / 10f)+1;
    }

    void ClosePanel()
    {
        gameObject.SetActive(false);
        OnSkillDetailClose?.Invoke();
    }
}
