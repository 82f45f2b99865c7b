/*
 * Contract for one skill: its identity, type and rank, level and maximum level, prices, mana cost,
 * icon, and the attack values used by AI. Skills can chain, so the interface also carries link
 * state, the id of the next linked skill and the time left on the link. Casting goes through Cast
 * or EnemyCast, each given a ControlBase and a count. Create and destroy behaviour is supplied as
 * Action callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface ISkill
{

    void SetId(int id);
    int GetId();
    bool IsAttack();

    void SetSkillType(SkillType skilltype);

    SkillType GetSkillType();

    void SetSkillRank(SkillRank skillrank);

    SkillRank GetSkillRank();

    void SetLevelPrice(Dictionary<int, int> prizeDic);
    int GetPrice(int level);

    void SetSkillLevel(int level);

    int GetSkillLevel();

    bool GetUnLockCondition();

    Texture2D GetIcon();

    bool CanLink();

    void ResetLink();

    bool IsLinking();

    bool IsOneLinkingLeft();

    int GetNextLinkSkillId();

    void SetNextLinSkill(int skillId);
    bool CanCast();

    void Cast(ControlBase controlBase, int count);

    void EnemyCast(ControlBase controlBase, int count);
    float GetLinkTimerLeft();

    void ProcessLink();

    void ProcessEffect();

    void SetSkillDetails(string details);

    List<int> GetLinkSkillList();
    string GetSkillDetails();

    void SetAIAttackPower(int attackPower);

    int GetAIAttackPower();

    void SetManaCost(int manaCost);

    int GetManaCost();

    void SetTexturePath(string path);

    string GetTexturePath();

    void SetMaxLevel(int maxlevel);

    int GetMaxLevel();

    string GetCasterTag();

    void SetCaster(ControlBase caster);

    ControlBase GetCaster();

    void SetCreate(Action action);

    void Create();

    void SetDestory(Action action);

    void Destroy();

    /// <summary>
    /// Takes a single unit, while GetEffectUnit returns a list.
    /// </summary>
    void SetEffectUnit(ControlBase controlBases);

    List<ControlBase> GetEffectUnit();

    SkillMono GetSkillMono();

    void SetSkillMono(SkillMono skillMono);

    void SetAttack(int attack);
    int GetAttack();

    UltimatePanelPlacementSkill GetChoosedSkill();

}
