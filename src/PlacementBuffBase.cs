/*
 * Gives each numbered placement buff its own BuffAnimationBase subclass for showing a visual on
 * the character. A class that shows something calls EffectUtils.TakeEffect with a prefab path and
 * the Body skeleton point during StartAnimation, after the base call has stored controlBase, and
 * keeps the result in the inherited effect field. The base ProcessAnimation then moves that object
 * to the body position on each call, and StopAnimation destroys it. Several buffs reuse one path,
 * and the classes for No.24 to No.30 and No.33 to No.39 spawn nothing.
 */
using UnityEngine;

#region No.01 获得力量
//获得力量Buff动画
public class No01PlacementBuffAnimation : BuffAnimationBase
{
    /// <summary>
    /// Calls the base first so controlBase is stored; TakeEffect gets the argument directly, but
    /// the base ProcessAnimation later reads the stored field.
    /// </summary>
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Same path as No08. The result goes into the inherited effect field, the one object the
        // base update moves and StopAnimation destroys.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddPower", ControlSkeletonEnum.Body);
    }
    /// <summary>
    /// Destroys the object StartAnimation put in effect; every class in this file stops the same
    /// way, whether or not it created anything.
    /// </summary>
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.02 获得灵活
//获得灵活Buff动画
public class No02PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path shared with No09, so the two buffs spawn the same prefab.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddSpeed", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.03 获得麻利
//获得麻利Buff动画
public class No03PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path shared with No10 and No17.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddMP", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.04 获得康健
//获得康健Buff动画
public class No04PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path shared with No11 and No18.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddHP", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.05 获得聪慧
//获得聪慧Buff动画
public class No05PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path shared with No12.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddMagicPower", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.06 获得浴火重生
//获得浴火重生Buff动画
public class No06PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path shared with No13 and No20.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/yanwu", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.07 获得快速反应
//获得快速反应Buff动画

public class No07PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path shared with No14; No21 loads the separate baojiTime path instead.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/baoji", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.08 获得力量信念
//获得力量信念Buff动画
public class No08PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Reuses No01's path, so both buffs spawn the same prefab.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddPower", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.09 获得敏捷信念
//获得敏捷信念Buff动画
public class No09PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Reuses No02's path.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddSpeed", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.10 获得魔力信念
//获得魔力信念Buff动画
public class No10PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Reuses No03's path, as No17 does too.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddMP", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.11 获得生命信念
//获得生命信念Buff动画
public class No11PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Reuses No04's path, as No18 does too.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddHP", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.12 获得法力信念
//获得法力信念Buff动画
public class No12PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Reuses No05's path.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddMagicPower", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.13 獲得浴火重生信念
//获得浴火信念Buff动画

public class No13PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Reuses No06's path, as No20 does too.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/yanwu", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.14 获得快速反应信念
//获得快速反应信念Buff动画

public class No14PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Reuses No07's path.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/baoji", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.15 获得时间的力量
//获得时间的力量Buff动画

public class No15PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // A path no other class here loads; No16, No19, No21, No40 and No41 are the other classes
        // with a path of their own.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddPowerTime", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.16 获得时间的敏捷
//获得时间的敏捷Buff动画

public class No16PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path used by this class alone.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddSpeedTime", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.17 获得时间的魔力
//获得时间的魔力Buff动画

public class No17PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Unlike No15, No16, No19 and No21, which load paths of their own, this one reuses the
        // path of No03 and No10.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddMP", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.18 获得时间的生命
//获得时间的生命Buff动画

public class No18PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Likewise reuses the path of No04 and No11 rather than a path of its own.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddHP", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.19 获得时间的法力
//获得时间的法力Buff动画

public class No19PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path used by this class alone.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddMagicPowerTime", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.20 获得时间的浴火
//获得时间的浴火Buff动画

public class No20PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Reuses the path of No06 and No13.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/yanwu", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.21 获得时间的快速反应
//获得时间的快速反应Buff动画

public class No21PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path used by this class alone.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/baojiTime", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.22 生命恢复
//获得生命恢复Buff动画
public class No22PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path shared with No31.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddOnceHeal", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.23 法力回复 
//获得法力回复Buff动画
public class No23PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path shared with No32.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddOnceMP", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.24 生命透支
//获得生命透支Buff动画
public class No24PlacementBuffAnimation : BuffAnimationBase
{
    /// <summary>
    /// Only stores controlBase; effect is never set here, so the base ProcessAnimation skips its
    /// update on each call. The classes for No25 to No30 and No33 to No39 are set up the same way.
    /// </summary>
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
    }
    /// <summary>
    /// Present because StopAnimation is abstract in BuffAnimationBase, so each subclass has to
    /// supply it.
    /// </summary>
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.25 法力透支
//获得法力透支Buff动画
public class No25PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // No prefab is spawned; works like No24.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.26 工匠：灵活
//工匠：灵活Buff动画
public class No26PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // Same bare setup as No24.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.27 铁匠灵活
//铁匠灵活Buff动画

public class No27PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // Same bare setup as No24; nothing is shown on the body.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.28 医术：疏导
//医术：疏导Buff动画
public class No28PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // No prefab is spawned; works like No24.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.29 活性剂疏导
//活性剂疏导Buff动画
public class No29PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // Same bare setup as No24.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.30 获得高级药剂师
//获得高级药剂师Buff动画
public class No30PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // Same bare setup as No24; effect stays unset.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.31 圣盾祝福
//获得圣盾祝福Buff动画
public class No31PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
           // Reuses No22's path, so this buff and No22 spawn the same prefab.
           effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddOnceHeal", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.32 死亡回忆录
//获得死亡回忆录Buff动画
public class No32PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Reuses No23's path, so this buff and No23 spawn the same prefab.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddOnceMP", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.33 大师级医术的加持
//获得大师级医术的加持Buff动画
public class No33PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // No prefab is spawned; works like No24.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.34 大师级炼金术的加持
//获得大师级炼金术的加持Buff动画
public class No34PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // Same bare setup as No24.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.35 上古君主
//获得上古君主Buff动画
public class No35PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // Same bare setup as No24; nothing is shown on the body.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.36 获得大魔导师殿堂-智慧
//获得大魔导师殿堂-智慧Buff动画
public class No36PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // No prefab is spawned; works like No24.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.37 获得大魔导师殿堂-魔力
//获得大魔导师殿堂-魔力Buff动画
public class No37PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // Same bare setup as No24.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.38 获得大魔导师殿堂-浴火
//获得大魔导师殿堂-浴火Buff动画
public class No38PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // Same bare setup as No24; effect stays unset.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.39 获得大魔导师殿堂-快速反应
//获得大魔导师殿堂-快速反应Buff动画
public class No39PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        // No prefab is spawned; works like No24.
        base.StartAnimation(controlBase);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.40 魔法链接-物理免疫
//魔法链接-物理免疫Buff动画
public class No40PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path used by this class alone.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/mianyi", ControlSkeletonEnum.Body);
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion

#region No.41 获得魔力信念
//获得魔力信念Buff动画
public class No41PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        // Path used by this class alone.
        effect = EffectUtils.TakeEffect(controlBase, "BuffEffect/AddExtraPowerTime", ControlSkeletonEnum.Body);
    }
    /// <summary>
    /// As in every class here, the destroyed object is the one this class's StartAnimation created.
    /// </summary>
    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
#endregion
