/*
 * Keeps one live animation object for each distinct animation type found among the given buffs.
 * Each ProcessAnimation call collects the distinct types and starts an instance for each type that
 * is new since the last call. It then stops and drops each type no longer present, records the new
 * set and ticks every live instance. ClearBuffAnimation stops them all and resets the state, so
 * the next call starts everything afresh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// buff动画管理器
/// </summary>
public class BuffAnimationController
{
    private List<System.Type> currentanimationTypeList = new List<System.Type>();//当前目前有哪些类型
    /// <summary>
    /// Scratch list rebuilt on each call, holding each type once in first-seen order.
    /// </summary>
    private List<System.Type> newAnimationTypeList = new List<System.Type>();

    /// <summary>
    /// After each call its keys equal the types in currentanimationTypeList.
    /// </summary>
    private Dictionary<System.Type, IBuffAnimation> animationDic = new Dictionary<System.Type, IBuffAnimation>();

    public void ProcessAnimation(ControlBase controlBase, List<IBuff> buffList)
    {
        //暂存buff的所有动画类型
        newAnimationTypeList.Clear();
        for (int i = 0; i < buffList.Count; i++)
        {
            IBuff item = buffList[i];
            if (!newAnimationTypeList.Contains(item.GetAnimationType()))
            {
                newAnimationTypeList.Add(item.GetAnimationType());
            }

        }
        //处理新增加的动画
        var juhua = Enumerable.Except(newAnimationTypeList, currentanimationTypeList).ToList();
        for (int i = 0; i < juhua.Count; i++)
        {
            System.Type animaType = juhua[i];
            // The type needs a public parameterless constructor, and one not implementing
            // IBuffAnimation yields null here.
            var controller = System.Activator.CreateInstance(animaType) as IBuffAnimation;
            controller.StartAnimation(controlBase);
            animationDic.Add(animaType, controller);

        }
        //清除当前多余的动画列表
        var qingchu = Enumerable.Except(currentanimationTypeList, newAnimationTypeList).ToList();
        for (int i = 0; i < qingchu.Count; i++)
        {
            System.Type type = qingchu[i];
            animationDic[type].StopAnimation();
            animationDic.Remove(type);
        }

        // Copied rather than assigned, so the next call's Clear of the scratch list keeps this
        // record intact.
        CopyAnimationList(newAnimationTypeList,currentanimationTypeList);

        foreach (var item in animationDic.Values)
        {
            item.ProcessAnimation();
        }
    }


    /// <summary>
    /// 把sourceAnimation的内容复制到destination中
    /// </summary>
    /// <param name="sourceAnimation">数据来源</param>
    /// <param name="destination">数据目的地</param>
    private void CopyAnimationList(List<System.Type> sourceAnimation, List<System.Type> destination)
    {
        destination.Clear();
        for (int i = 0; i < sourceAnimation.Count; i++)
        {
            System.Type item = sourceAnimation[i];
            destination.Add(item);
        }
    }

    /// <summary>
    /// 清除buff动画
    /// </summary>
    public void ClearBuffAnimation()
    {
        foreach (var item in animationDic.Values)
        {
            item.StopAnimation();
        }

        animationDic.Clear();

        currentanimationTypeList.Clear();
        newAnimationTypeList.Clear();
    }

}
