/*
 * Fills the enemy detail view from the EnemyModelConfig passed as dialog data: name, sprite, five
 * paired stat bars, and one skill slot per skill showing that skill's share of all cast weights.
 * InitData runs before base.OnDialogEnter, so the view is filled before the base entry logic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonsterDetailDialog : DialogBase
{
    public Button closeBtn;
    public Image mosnterImage;
    public Text monsterName;

    public RectTransform monsterPosition;

    public PropertyAgainstItem vitAgainstItem;
    public PropertyAgainstItem strAgainstItem;
    public PropertyAgainstItem intAgainstItem;
    public PropertyAgainstItem agiAgainstItem;
    public PropertyAgainstItem lukAgainstItem;

    public List<MonsterSkillItem> monsterSkillItemList;

    EnemyModelConfig enemyModelConfig;

    public override void OnDialogEnter(object data)
    {
        // Data must be an EnemyModelConfig, as MonsterAtlasItem sends; a null passes the cast and
        // is caught in InitData.
        enemyModelConfig = (EnemyModelConfig)data;
        InitData();
        base.OnDialogEnter(data);
        closeBtn.onClick.AddListener(HideDialog);     
    }

    public override void OnDialogExit()
    {
        base.OnDialogExit();
        closeBtn.onClick.RemoveListener(HideDialog);        
    }

    private void InitData()
    {
        // A null config logs an error and leaves every field showing the previous enemy.
        if (enemyModelConfig == null)
        {
            Debug.LogError("enemyModelConfig is NULL");
            return;
        }
        monsterName.text = (enemyModelConfig.enemyName);

        ClearMonster();       

        Sprite mosnterAtlas = SingletonMono<UnitManager>.Instance.GetEnemyAtlas(enemyModelConfig.enemyPrefab);
        mosnterImage.sprite = (mosnterAtlas);

        // Each bar sets two enemy parameters against each other, the first on the left;
        // PropertyAgainstItem turns them into a slider ratio.
        vitAgainstItem.SetData("法术穿透", enemyModelConfig.sunderMagicArmorParam, "血量", enemyModelConfig.hpParam);
        strAgainstItem.SetData("物理攻击", enemyModelConfig.attackParam, "暴击抵抗", enemyModelConfig.criticalHoldoutParam);
        intAgainstItem.SetData("魔法攻击", enemyModelConfig.magicAttackParam, "魔法抗性", enemyModelConfig.magicArmorParam);
        agiAgainstItem.SetData("物理穿透", enemyModelConfig.sunderArmorParam, "物理抗性", enemyModelConfig.armorParam);
        lukAgainstItem.SetData("暴击加成", enemyModelConfig.criticalAdditionParam, "治疗加成", enemyModelConfig.cureAdditionParam);

        // All slots are hidden first so slots left from an enemy with more skills stay hidden.
        for (int i = 0; i < monsterSkillItemList.Count; i++)
        {
            monsterSkillItemList[i].gameObject.SetActive(false);
        }
        // Cast weights are summed so each skill can show its share: weights 30 and 10 give total
        // 40, shown as 75% and 25%.
        float total = 0f;
        for (int i = 0; i < enemyModelConfig.enemySkillList.Count; i++)
        {
            EnemySkillConfig item = enemyModelConfig.enemySkillList[i];
            total += item.castPercentage;
        }
        // Assumes no more skills than slots, since slot i is indexed directly.
        for (int i = 0; i < enemyModelConfig.enemySkillList.Count; i++)
        {
            EnemySkillConfig itemEnemySkillConfig = enemyModelConfig.enemySkillList[i];
            monsterSkillItemList[i].gameObject.SetActive(true);
            monsterSkillItemList[i].SetData(itemEnemySkillConfig, total);
        }
    }

    private void ClearMonster()
    {
        for (int i = 0; i < monsterPosition.childCount; i++)
        {
            Destroy(monsterPosition.GetChild(i).gameObject);
        }
    }
}
