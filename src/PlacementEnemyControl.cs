/*
 * Spawns enemy units by cloning a template prefab under the spawner's container. Each clone is
 * tied to a strength record and the model config looked up by its enemy id, then registered with
 * the unit manager. Create must assign both of these before building skills and the buff, because
 * skill levels read the strength and the skill list comes from the config. Each property pass
 * derives stats from strength and config, applies buffs, clamps the result, and carries hp across
 * changes in maxHp. On death the unit unregisters and asks the spawner to check how many enemies
 * remain.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class PlacementEnemyControl : ControlBase
{

    protected const string CONTROL_PATH = "SPUM/SPUM_Units/";

    /// <summary>
    /// Set only by Create. Its strength drives both skill levels and the base panel stats.
    /// </summary>
    private StrengthInfo strengthInfo;

    private EnemyModelConfig enemyModelConfig;

    /// <summary>
    /// Runs on the template component. The clone's component is what gets configured and returned.
    /// data must be a StrengthInfo, or the cast throws.
    /// </summary>
    public override ControlBase Create(Transform positionTransform, PlacementControlType enemyType, object data)
    {
        StrengthInfo strengthInfo = (StrengthInfo)data;

        GameObject rootGameObject = Instantiate(gameObject, positionTransform.position, positionTransform.rotation, SingletonMono<EnemySpawner>.Instance.enemySpawnContainer);
        PlacementEnemyControl rootControlBase = rootGameObject.GetComponent<PlacementEnemyControl>();

        EnemyModelConfig enemyModelConfig = SingletonMono<GameCopyManager>.Instance.GetEnemyModelConfig(strengthInfo.enemyId);

        // Init runs first, then the fields are assigned. SetPanelPlacementSkill and InitBuff come
        // after that because the skill setup dereferences enemyModelConfig and strengthInfo.
        rootControlBase.Init();
        rootControlBase.strengthInfo = strengthInfo;
        rootControlBase.enemyModelConfig = enemyModelConfig;
        rootControlBase.SetPanelPlacementSkill();
        rootControlBase.InitBuff();
        rootControlBase.ChangeCharacterState(CharacterEnum.Run);
        // Zeroing this makes the first property pass count all of maxHp as growth. For example, a
        // first maxHp of 500 gives hp += 500.
        rootControlBase.previousMaxHp = 0f;

        SingletonMono<UnitManager>.Instance.AddEnemyControl(rootControlBase);

        return rootControlBase;
    }

    public override void MakeDecision()
    {

    }

    private void InitBuff()
    {
        IBuff buff = Singleton<PlacementBuffManager>.Instance.GetBuff(20).CreateBuff(this, EquipmentLevelEnum.White, null);
        BuffUtil.TakeBuff(this, buff);
    }

    public void SetPanelPlacementSkill()
    {
        List<EnemySkillConfig> enemySkillList = enemyModelConfig.enemySkillList;
        List<IPanelPlacementSkill> panelPlacementSkillList = new List<IPanelPlacementSkill>();
        for (int i = 0; i < enemySkillList.Count; i++)
        {
            EnemySkillConfig enemySKillConfig = enemySkillList[i];
            PanelPlacementSkillInfo panelPlacementSkillInfo = new PanelPlacementSkillInfo();
            panelPlacementSkillInfo.id = enemySKillConfig.skillId;
            // The level is ceil(strength / wavePerStage), and the float cast avoids integer
            // truncation. For example, strength 7 with 3 waves per stage gives 2.33, which becomes
            // 3.
            panelPlacementSkillInfo.level = (ObscuredInt)Mathf.CeilToInt((float)strengthInfo.strength / SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage);
            panelPlacementSkillInfo.castProb = enemySKillConfig.castPercentage;

            // First throws if no skill data entry has this skill id.
            PanelPlacementSkillData panelPlacementSkillData = SingletonMono<PanelPlacementSkillManager>.Instance.panelPlacementSkillConfig.panelPlacementSkillDatas.Where((item) => item.id == enemySKillConfig.skillId).First();
            PanelPlacementSkill panelPlacementSkill = SingletonMono<SkillManager>.Instance.GetUltimateSkill(panelPlacementSkillData.placementSkillEnum).CreateSkill();
            panelPlacementSkill.SetPlacementSkill(panelPlacementSkillInfo);

            panelPlacementSkillList.Add(panelPlacementSkill);
        }

        this.panelPlacementSkills = panelPlacementSkillList;
    }

    protected override void ApplyPropertyProcessData(PropertyProcessorData data)
    {
        //基础属性
        PanelPropertyCaculatorUtil.CaculateStrengthPanel(this, strengthInfo.strength, enemyModelConfig);
        // 被影响值
        PanelPropertyCaculatorUtil.CaculateBuffPanel(this, data);
        // 范围调整
        PanelPropertyCaculatorUtil.ClampMonsterPanel(this);

        // A rise in maxHp is added to hp, while a drop only clamps hp. For example, going from 100
        // to 120 with hp 80 gives 100. Going from 120 to 90 with hp 100 gives 90, and with hp 50
        // it stays 50.
        if (previousMaxHp != this.maxHp)
        {
            if (this.maxHp > previousMaxHp)
            {
                this.hp += (this.maxHp - previousMaxHp);
            }
            else
            {
                if (this.hp > this.maxHp)
                {
                    this.hp = this.maxHp;
                }
            }
            previousMaxHp = this.maxHp;
        }
    }

    /// <summary>
    /// Only this enemy is healed, by a percentage with zero flat amount. The energy is added even
    /// when it is zero.
    /// </summary>
    protected override void ApplyCastSkillProcessData(CastSkillProcessorData data)
    {
        if (data.immediateHpPercentage != 0)
        {
            CureUtil.TakeCure(this, 0, data.immediateHpPercentage);
        }
        this.energy += data.immediateEnergy;
    }

    /// <summary>
    /// The base death logic runs first. Unregistering comes before the spawner's check, so that
    /// check runs without this unit in the manager's list.
    /// </summary>
    public override void Death()
    {
        base.Death();

        SingletonMono<UnitManager>.Instance.RemoveEnemyControl(this);
        SingletonMono<EnemySpawner>.Instance.CheckEnemyLeft();
    }
}
