/*
 * Creates player units by cloning the unit manager's template for a placement index. Each clone
 * caches a copy of the player's placement info, and equipment, weapon sprites, skills and gemstone
 * buffs are all built from that cached copy. The property pass stacks base, equipment, skill and
 * buff properties before any panel values, then adds gemstones, skills and buffs to the panel and
 * clamps it. It also carries hp across maxHp changes and applies immediate heals to every player.
 * On death the unit leaves the manager's list, and the game ends when no player remains.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


public class PlacementPlayerControl : ControlBase
{
    protected const string CONTROL_PATH = "SPUM/SPUM_Units/";

    /// <summary>
    /// Set only through SetPropertyInfo, which stores a Clone() rather than the caller's instance.
    /// Equipment, skills, gemstones, property math and experience all read from this.
    /// </summary>
    public PlacementPlayerControlInfo cachePlacementPlayerControlInfo;

    /// <summary>
    /// The weapon and shield renderers are filled by SetEquipmentSprite according to the main
    /// weapon's type.
    /// </summary>
    public SpriteRenderer leftWeaponSprite;

    public SpriteRenderer rightWeaponSprite;

    public SpriteRenderer leftShieldSprite;

    /// <summary>
    /// Inspector-assigned sprites that SetEquipmentSprite picks from. The dagger and axe sprites
    /// are placed in both hands.
    /// </summary>
    public Sprite swordSprite;

    public Sprite shieldSprite;

    public Sprite daggerSprite;

    public Sprite WandSprite;

    public Sprite axeSprite;

    public Sprite hammerSprite;

    /// <summary>
    /// The template is the unit manager's unit for placementControlIndex, not this gameObject. data
    /// is cast with "as", so any other type becomes null and throws on the next line.
    /// </summary>
    public override ControlBase Create(Transform positionTransform, PlacementControlType placementControlType, object data)
    {
        PlacementPlayerControlInfo placementPlayerControlInfo = data as PlacementPlayerControlInfo;

        // 占位单位做模板
        GameObject rootGameObject = Instantiate(SingletonMono<UnitManager>.Instance.GetPlayerUnit(placementPlayerControlInfo.placementControlIndex).gameObject, positionTransform.position, positionTransform.rotation, SingletonMono<PlayerSpawner>.Instance.playerSpawnContainer);
        PlacementPlayerControl rootControlBase = rootGameObject.GetComponent<PlacementPlayerControl>();

        rootControlBase.Init();
        // The cached info must exist before the property pass. Zeroing previousMaxHp afterwards
        // makes the first pass add the full maxHp to hp.
        rootControlBase.SetPropertyInfo(placementPlayerControlInfo);
        rootControlBase.ChangeCharacterState(CharacterEnum.Run);
        rootControlBase.previousMaxHp = 0f;
        SingletonMono<UnitManager>.Instance.AddPlayer(rootControlBase);

        return rootControlBase;
    }

    public void SetPropertyInfo(PlacementPlayerControlInfo placementPlayerControlInfo)
    {
        // The cache is assigned first because all three setters below read it. Calling this again
        // rebuilds equipment and skills from the new info.
        this.cachePlacementPlayerControlInfo = placementPlayerControlInfo.Clone();

        SetEquipment();
        SetPanelPlacementSkill();
        SetGemstoneBuff();
    }

    /// <summary>
    /// Rebuilds the skill list from scratch, with one skill per cached skill info and in the same
    /// order.
    /// </summary>
    public void SetPanelPlacementSkill()
    {
        List<IPanelPlacementSkill> panelPlacementSkillList = new List<IPanelPlacementSkill>();
        for (int i = 0; i < cachePlacementPlayerControlInfo.placementSkillInfoList.Count; i++)
        {
            PanelPlacementSkillInfo panelPlacementSkillInfo = cachePlacementPlayerControlInfo.placementSkillInfoList[i];
            PlacementSkillEnum placementSkillEnum = GetPlacementSkillEnum(panelPlacementSkillInfo);

            PanelPlacementSkill panelPlacementSkill = null;

            // Enum values of 15 and above get a skill created by the skill manager for that enum.
            // Lower values get a plain PanelPlacementSkill. Both receive the same info afterwards.
            if ((int)placementSkillEnum >= 15)
            {
                panelPlacementSkill = SingletonMono<SkillManager>.Instance.GetUltimateSkill(placementSkillEnum).CreateSkill();
            }
            else
            {
                panelPlacementSkill = new PanelPlacementSkill();
            }
            panelPlacementSkill.SetPlacementSkill(panelPlacementSkillInfo);

            panelPlacementSkillList.Add(panelPlacementSkill);
        }

        this.panelPlacementSkills = panelPlacementSkillList;
    }

    private PlacementSkillEnum GetPlacementSkillEnum(PanelPlacementSkillInfo panelPlacementSkillInfo)
    {
        // First throws if the configuration has no entry with this skill id.
        PanelPlacementSkillData panelPlacementSkillData = SingletonMono<PanelPlacementSkillManager>.Instance.panelPlacementSkillConfig.panelPlacementSkillDatas.Where((item) => item.id == panelPlacementSkillInfo.id).First();
        return panelPlacementSkillData.placementSkillEnum;
    }

    /// <summary>
    /// Each slot is rebuilt from the cached info. A missing info sets the slot to null and clears
    /// anything equipped before. Only the main weapon changes sprites, and an empty weapon slot
    /// uses Other, which blanks all three renderers. The off-hand never affects sprites.
    /// </summary>
    public void SetEquipment()
    {
        Equipment headEquipment = null;
        if (cachePlacementPlayerControlInfo.headEquipmentInfo != null)
        {
            headEquipment = new Equipment();
            headEquipment.SetEquipmentInfo(cachePlacementPlayerControlInfo.headEquipmentInfo);
            this.headEquipment = headEquipment;
        }
        else
        {
            this.headEquipment = null;
        }

        Equipment bodyEquipment = null;
        if (cachePlacementPlayerControlInfo.bodyEquipmentInfo != null)
        {
            bodyEquipment = new Equipment();
            bodyEquipment.SetEquipmentInfo(cachePlacementPlayerControlInfo.bodyEquipmentInfo);
            this.bodyEquipment = bodyEquipment;
        }
        else
        {
            this.bodyEquipment = null;
        }

        Equipment weaponEquipment = null;
        Equipment offHandWeaponEquipment = null;

        if (cachePlacementPlayerControlInfo.weaponEquipmentInfo != null)
        {
            weaponEquipment = new Equipment();
            weaponEquipment.SetEquipmentInfo(cachePlacementPlayerControlInfo.weaponEquipmentInfo);
            this.weaponEquipment = weaponEquipment;
            SetEquipmentSprite(cachePlacementPlayerControlInfo.weaponEquipmentInfo.equipmentType);
        }
        else
        {
            this.weaponEquipment = null;
            SetEquipmentSprite(EquipmentType.Other);
        }

        if (cachePlacementPlayerControlInfo.offHandEquipmentInfo != null)
        {
            offHandWeaponEquipment = new Equipment();
            offHandWeaponEquipment.SetEquipmentInfo(cachePlacementPlayerControlInfo.offHandEquipmentInfo);
            this.offHandWeaponEquipment = offHandWeaponEquipment;
        }
        else
        {
            this.offHandWeaponEquipment = null;
        }

        Equipment shoesEquipment = null;
        if (cachePlacementPlayerControlInfo.shoesEquipmentInfo != null)
        {
            shoesEquipment = new Equipment();
            shoesEquipment.SetEquipmentInfo(cachePlacementPlayerControlInfo.shoesEquipmentInfo);
            this.shoesEquipment = shoesEquipment;
        }
        else
        {
            this.shoesEquipment = null;
        }

        Equipment accessoriesEquipment = null;
        if (cachePlacementPlayerControlInfo.accessoriesEquipmentInfo != null)
        {
            accessoriesEquipment = new Equipment();
            accessoriesEquipment.SetEquipmentInfo(cachePlacementPlayerControlInfo.accessoriesEquipmentInfo);
            this.accessoriesEquipment = accessoriesEquipment;
        }
        else
        {
            this.accessoriesEquipment = null;
        }
    }

    /// <summary>
    /// Sword and Hammer put the weapon in the right hand and a shield on the left. Dagger and Axe
    /// put the same sprite in both hands, and MagicWand fills only the right hand. Any unlisted
    /// type hits default and leaves the current sprites as they were.
    /// </summary>
    private void SetEquipmentSprite(EquipmentType equipmentType)
    {
        switch (equipmentType)
        {
            case EquipmentType.Other:
                leftWeaponSprite.sprite = null;
                rightWeaponSprite.sprite = null;
                leftShieldSprite.sprite = null;
                break;
            case EquipmentType.Sword:
                leftWeaponSprite.sprite = null;
                leftShieldSprite.sprite = shieldSprite;
                rightWeaponSprite.sprite = swordSprite;
                break;
            case EquipmentType.Dagger:
                leftWeaponSprite.sprite = daggerSprite;
                leftShieldSprite.sprite = null;
                rightWeaponSprite.sprite = daggerSprite;
                break;
            case EquipmentType.MagicWand:
                leftWeaponSprite.sprite = null;
                rightWeaponSprite.sprite = WandSprite;
                leftShieldSprite.sprite = null;
                break;
            case EquipmentType.Axe:
                leftWeaponSprite.sprite = axeSprite;
                rightWeaponSprite.sprite = axeSprite;
                leftShieldSprite.sprite = null;
                break;
            case EquipmentType.Hammer:
                leftWeaponSprite.sprite = null;
                rightWeaponSprite.sprite = hammerSprite;
                leftShieldSprite.sprite = shieldSprite;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The six gemstone columns are checked in a fixed order, from head to accessories.
    /// </summary>
    public void SetGemstoneBuff()
    {
        List<EquipmentColumn> equipmentColumnList = new List<EquipmentColumn>();
        equipmentColumnList.Add(cachePlacementPlayerControlInfo.HeadEquipmentColumn);
        equipmentColumnList.Add(cachePlacementPlayerControlInfo.BodyEquipmentColumn);
        equipmentColumnList.Add(cachePlacementPlayerControlInfo.WeaponEquipmentColumn);
        equipmentColumnList.Add(cachePlacementPlayerControlInfo.OffHandEquipmentColumn);
        equipmentColumnList.Add(cachePlacementPlayerControlInfo.ShoesEquipmentColumn);
        equipmentColumnList.Add(cachePlacementPlayerControlInfo.AccessoriesEquipmentColumn);

        for (int i = 0; i < equipmentColumnList.Count; i++)
        {
            EquipmentColumn equipmentColumn = equipmentColumnList[i];

            // A null result means the column's gemstones yield no buff.
            var buff = Singleton<GemstoneBuffManager>.Instance.CreateGemstoneBuff(this, equipmentColumn.gemstones);
            if (buff != null)
            {
                Debug.Log("buff.id" + buff.GetBuffId());
                // A buff is applied only if none with the same id is already on the unit. For
                // example, if the head and body columns both produce the same id, only the head's
                // buff is applied. Calling this again also adds nothing for ids already present.
                var result = GetBuffList().Where((item) => item.GetBuffId() == buff.GetBuffId()).FirstOrDefault();
                if (result == null)
                {
                    Debug.Log("BuffUtil.TakeBuff");
                    BuffUtil.TakeBuff(this, buff);
                }
            }

        }
    }

    /// <summary>
    /// The experience manager receives the cached copy held by this unit.
    /// </summary>
    public void ApplyExperience(int exp)
    {
        SingletonMono<ExperienceManager>.Instance.ApplyExperience(cachePlacementPlayerControlInfo, exp);
    }

    /// <summary>
    /// The heal goes to every unit in the manager's player list, not just this one, whenever
    /// immediateHpPercentage is nonzero. Only this unit gains the energy.
    /// </summary>
    protected override void ApplyCastSkillProcessData(CastSkillProcessorData data)
    {
        List<ControlBase> playerList = SingletonMono<UnitManager>.Instance.GetPlayerList();
        for (int i = 0; i < playerList.Count; i++)
        {
            ControlBase controlBase = playerList[i];
            if (data.immediateHpPercentage != 0)
            {
                CureUtil.TakeCure(controlBase, 0, data.immediateHpPercentage);
            }
        }
        this.energy += data.immediateEnergy;
    }

    /// <summary>
    /// All property steps run before any panel step. Clamping comes last so it bounds the final
    /// panel values. Each equipment call receives its slot even when that slot is null.
    /// </summary>
    protected override void ApplyPropertyProcessData(PropertyProcessorData data)
    {
        // 已有属性
        PanelPropertyCaculatorUtil.CaculatePlayerControlProperty(this, cachePlacementPlayerControlInfo);
        // 装备属性
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, headEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, bodyEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, weaponEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, offHandWeaponEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, shoesEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, accessoriesEquipment, cachePlacementPlayerControlInfo);
        // 技能属性
        for (int i = 0; i < this.panelPlacementSkills.Count; i++)
        {
            IPanelPlacementSkill panelPlacementSkill = this.panelPlacementSkills[i];
            PanelPropertyCaculatorUtil.CaculateSkillProperty(this, panelPlacementSkill);
        }
        // 内部属性计算
        PanelPropertyCaculatorUtil.CaculateBuffProperty(this, data);

        // 属性值
        PanelPropertyCaculatorUtil.CaculatePlayerPanel(this, weaponEquipment);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, headEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, bodyEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, weaponEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, offHandWeaponEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, shoesEquipment, cachePlacementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, accessoriesEquipment, cachePlacementPlayerControlInfo);
        // Every equipment column must be non-null, because its gemstones are read directly.
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, cachePlacementPlayerControlInfo.HeadEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, cachePlacementPlayerControlInfo.BodyEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, cachePlacementPlayerControlInfo.WeaponEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, cachePlacementPlayerControlInfo.OffHandEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, cachePlacementPlayerControlInfo.ShoesEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, cachePlacementPlayerControlInfo.AccessoriesEquipmentColumn.gemstones);
        for (int i = 0; i < this.panelPlacementSkills.Count; i++)
        {
            IPanelPlacementSkill panelPlacementSkill = this.panelPlacementSkills[i];
            PanelPropertyCaculatorUtil.CaculateSkillPanel(this, panelPlacementSkill);
        }
        // 被影响值
        PanelPropertyCaculatorUtil.CaculateBuffPanel(this, data);
        // 范围调整
        PanelPropertyCaculatorUtil.ClampPanel(this);

        // A rise in maxHp is added to hp, while a drop only clamps hp. For example, going from 200
        // to 260 with hp 150 gives 210. Going from 260 to 180 with hp 210 gives 180.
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
        // The property pass also applies the immediate heal to all listed players and adds
        // immediateEnergy to this unit, in the same way as the cast-skill path.
        List<ControlBase> playerList = SingletonMono<UnitManager>.Instance.GetPlayerList();
        for (int i = 0; i < playerList.Count; i++)
        {
            ControlBase controlBase = playerList[i];
            if (data.immediateHpPercentage != 0)
            {
                CureUtil.TakeCure(controlBase, 0, data.immediateHpPercentage);
            }
        }
        this.energy += data.immediateEnergy;
    }

    public override void MakeDecision()
    {

    }

    /// <summary>
    /// The unit is removed before the check, so HavePlayerControl no longer sees it. When none
    /// remain, a toast is shown and the game is ended.
    /// </summary>
    public override void Death()
    {
        base.Death();

        SingletonMono<UnitManager>.Instance.RemovePlayer(this);
        if (!SingletonMono<UnitManager>.Instance.HavePlayerControl())
        {
            ToastManager.Instance.ShowToast("挑战失败");
            SingletonMono<GameControl>.Instance.GameOver();
        }
    }
}
