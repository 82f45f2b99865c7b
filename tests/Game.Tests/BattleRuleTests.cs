/*
 * Runs the game's damage, cure and gem-set rules against units from one real battle scene, built
 * once per process and shared by every test. Each test first calls Prepare to reset the stats it
 * relies on. Because of that, a test's result does not depend on which tests ran before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The damage, cure and gem-set rules on units of a real battle, run in this process: the host's battle
/// scene is built once and its first hero and enemy are used.
/// </summary>
public class BattleRuleTests
{
    static readonly ControlBase hero, enemy;

    static BattleRuleTests()
    {
        // The data folder must be set before the scene loads, so the game reads and writes a fresh
        // one.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", HostRun.NewDataDir());
        UnityEngine.Debug.quiet = true;
        SceneManager.RegisterScene("PlaceMentScene", Scenes.BuildPlaceMent);
        SceneManager.LoadScene("PlaceMentScene");
        // 250 frames of 0.02 s give 5 s of frame time before the unit lists are read.
        for (int i = 0; i < 250; i++) EngineLoop.RunFrame(0.02f);
        hero = SingletonMono<UnitManager>.Instance.GetPlayerList()[0];
        enemy = SingletonMono<UnitManager>.Instance.GetAgainstUnit(hero)[0];
    }

    /// <summary>
    /// Resets the target's defence and the enemy's attack stats. Prepare(enemy, …) therefore resets
    /// both sides of the enemy.
    /// </summary>
    static void Prepare(ControlBase target, float hp)
    {
        target.maxHp = 1000;
        target.hp = hp;
        target.flee = 0;
        target.armor = 10;
        target.magicArmor = 30;
        target.demageReduce = 0;
        enemy.critical = 0;
        enemy.sunderArmor = 10;
        enemy.sunderMagicArmor = 30;
        enemy.getDemageIncrease = 0;
    }

    [Fact]
    public void ArmorReducesHitsByTheirKindAndEveryHitTakesAtLeastOne()
    {
        Prepare(hero, 1000);
        DemageUtil.TakeDemage(hero, enemy, 100, 24);
        // With these stats the test expects a 100 hit of kind 24 to be scaled by 100/(100+5), and
        // one of kind 25 by 100/(100+15).
        Assert.Equal(1000 - 100f * 100 / (100 + 5), hero.hp, 2);

        Prepare(hero, 1000);
        DemageUtil.TakeDemage(hero, enemy, 100, 25);
        Assert.Equal(1000 - 100f * 100 / (100 + 15), hero.hp, 2);

        Prepare(hero, 1000);
        hero.demageReduce = 500;
        DemageUtil.TakeDemage(hero, enemy, 100, 24);
        // A reduction larger than the hit still leaves 1 damage, so hp is 999.
        Assert.Equal(999, hero.hp, 2);

        // No armor and no sunder: the hit lands whole.
        Prepare(hero, 1000);
        hero.armor = 0;
        enemy.sunderArmor = 0;
        DemageUtil.TakeDemage(hero, enemy, 100, 24);
        Assert.Equal(900, hero.hp, 2);
    }

    [Fact]
    public void ADodgedNormalAttackDealsNothing()
    {
        Prepare(hero, 1000);
        hero.flee = 1;
        DemageUtil.TakeDemage(hero, enemy, 100, 24);
        Assert.Equal(1000, hero.hp);
    }

    [Fact]
    public void TheGemCounterAnswersAHitButNotACounterHit()
    {
        Prepare(hero, 1000);
        Prepare(enemy, 1000);
        IBuff counter = new CounterWhenGetDemageBuff().CreateBuff(hero, EquipmentLevelEnum.White,
            new CounterWhenGetDemageValueObject { counterValue = 100, prob = 1, restTime = float.PositiveInfinity });
        hero.GetBuffList().Add(counter);
        // The trailing true marks the hit as a counter hit, which the buff must not answer.
        DemageUtil.TakeDemage(hero, enemy, 100, 24, true);
        Assert.Equal(1000, enemy.hp);
        DemageUtil.TakeDemage(hero, enemy, 100, 24);
        // The buff is removed before the assert so a failure does not leave it on the shared hero.
        hero.GetBuffList().Remove(counter);
        Assert.True(enemy.hp < 1000);
    }

    [Fact]
    public void CureIsCappedAtMaxHp()
    {
        Prepare(hero, 900);
        CureUtil.TakeCure(hero, 50, 0.1f);
        Assert.Equal(1000, hero.hp);
    }

    [Fact]
    public void SetBonusNeedsThreeGemsOfOneColourInTheColumn()
    {
        var manager = Singleton<GemstoneBuffManager>.Instance;
        GemstoneInfo red = GemstoneTests.Gem(1, EquipmentLevelEnum.White), redGreen = GemstoneTests.Gem(1, EquipmentLevelEnum.Green), brown = GemstoneTests.Gem(6, EquipmentLevelEnum.White);

        // Gems of one colour but different levels still make a set.
        Assert.Equal(13, manager.GetGemstoneBuff(new List<GemstoneInfo> { red, redGreen, red }).GetBuffId());
        Assert.Equal(18, manager.GetGemstoneBuff(new List<GemstoneInfo> { brown, brown, brown }).GetBuffId());
        Assert.Null(manager.GetGemstoneBuff(new List<GemstoneInfo> { red, red, brown }));
        // A blank GemstoneInfo in any slot, or fewer than three gems, gives no set.
        Assert.Null(manager.GetGemstoneBuff(new List<GemstoneInfo> { red, red, new GemstoneInfo() }));
        Assert.Null(manager.GetGemstoneBuff(new List<GemstoneInfo> { new GemstoneInfo(), red, red }));
        Assert.Null(manager.GetGemstoneBuff(new List<GemstoneInfo> { red, red }));
    }
}
