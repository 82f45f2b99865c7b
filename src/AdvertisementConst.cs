/*
 * Maps each rewarded-ad slot to the slot ID of the ad platform selected in AdvertisementManager.
 * Every property is computed again on each read. It switches on
 * AdvertisementManager.Instance.AdvertisementEnum and returns the constant of the same name from
 * TengXunCodeConst or ZijieCodeConst, or an empty string for any other enum value. Nothing is
 * cached, so a change to AdvertisementEnum takes effect on the next read. A read needs
 * AdvertisementManager.Instance to have been assigned, which happens in that component's Awake;
 * before then the property access throws a NullReferenceException.
 */
using UnityEngine;
//广告位
public class AdvertisementConst
{
    /// <summary>
    /// A value stored by a caller does not follow later changes of AdvertisementEnum, because the
    /// ID is only worked out when the property is read.
    /// </summary>
    public static string JiNengChongZhi
    {
        get
        {
            // Switches on AdvertisementEnum, not on adPlatformEnum, so the platform written by the
            // remote config and PlayerPrefs does not change which table is used here.
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    // Worked case: with AdvertisementEnum set to TengXun, this returns
                    // TengXunCodeConst.JiNengChongZhi.
                    return TengXunCodeConst.JiNengChongZhi;
                case AdvertisementEnum.Zijie:
                    // The manager's field initializer sets AdvertisementEnum to Zijie, so unless
                    // something reassigns it this branch is the one taken.
                    return ZijieCodeConst.JiNengChongZhi;
                default:
                    // An enum value other than the two handled cases falls through to an empty
                    // string rather than throwing, so callers get no exception for an unmapped
                    // platform.
                    return "";
            }
        }
    }

    /// <summary> /// 属性充值 /// </summary>
    public static string ShuXingChongZhi
    {
        get
        {
            // Same two-way dispatch; the ID returned pairs with the ShuXingChongZhi constant in
            // whichever table is selected.
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.ShuXingChongZhi;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.ShuXingChongZhi;
                default:
                    return "";
            }
        }
    }

    /// <summary> /// 通行证额外奖励 /// </summary>
    public static string TongXingZhengEWaiJiangLi
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.TongXingZhengEWaiJiangLi;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.TongXingZhengEWaiJiangLi;
                default:
                    // Each property keeps its own copy of this switch, so adding a platform means
                    // adding a case to all fourteen properties.
                    return "";
            }
        }
    }

    /// <summary>
    /// 离线双倍
    /// </summary>
    public static string LiXianShuangBei
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    // Names are matched by hand, so renaming a constant in either table means
                    // renaming it here and in the other table as well.
                    return TengXunCodeConst.LiXianShuangBei;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.LiXianShuangBei;
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// 在线章节掉落双倍
    /// </summary>
    public static string ZaiXianZhanDouShuangBei
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.ZaiXianZhanDouShuangBei;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.ZaiXianZhanDouShuangBei;
                default:
                    return "";
            }
        }
    }
    /// <summary>
    /// 在线倒计时结束双倍
    /// </summary>
    public static string ZaiXianDaojiShiShuangBei
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.ZaiXianDaojiShiShuangBei;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.ZaiXianDaojiShiShuangBei;
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// 签到双倍
    /// </summary>
    public static string QianDaoShuangBei
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    // The constant returned always has exactly the property's name, and this holds
                    // for every property in this class.
                    return TengXunCodeConst.QianDaoShuangBei;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.QianDaoShuangBei;
                default:
                    return "";
            }
        }
    }
    /// <summary>
    /// 抽奖额外
    /// </summary>
    public static string ChouJiangEWai
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.ChouJiangEWai;
                // Each branch returns, so no break is needed; C# would reject a case that ended
                // without one.
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.ChouJiangEWai;
                default:
                    return "";
            }
        }
    }
    /// <summary>
    /// 抽奖刷新
    /// </summary>
    public static string ChouJiangShuaXin
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.ChouJiangShuaXin;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.ChouJiangShuaXin;
                default:
                    return "";
            }
        }

    }

    /// <summary>
    /// 商店刷新
    /// </summary>
    public static string ShangDianShuaXin
    {
        get
        {
            // A new slot needs a property like this one plus a constant of the same name in both
            // TengXunCodeConst and ZijieCodeConst.
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.ShangDianShuaXin;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.ShangDianShuaXin;
                default:
                    return "";
            }
        }

    }

    /// <summary>
    /// 商店购买
    /// </summary>
    public static string ShangDianGouMai
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.ShangDianGouMai;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.ShangDianGouMai;
                default:
                    return "";
            }
        }

    }
    /// <summary>
    /// 商店额外领取
    /// </summary>
    public static string ShangDianEWaiLingQu
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.ShangDianEWaiLingQu;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.ShangDianEWaiLingQu;
                default:
                    return "";
            }
        }

    }

    /// <summary> /// 魔法阵宝石使用解锁 /// </summary>
    public static string BaoShiLanJieSuo
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.BaoShiLanJieSuo;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.BaoShiLanJieSuo;
                default:
                    return "";
            }

        }
    }
    /// <summary>
    /// 副本双倍
    /// </summary>
    public static string FuBenShuangBei
    {
        get
        {
            switch (AdvertisementManager.Instance.AdvertisementEnum)
            {
                case AdvertisementEnum.TengXun:
                    return TengXunCodeConst.FuBenShuangBei;
                case AdvertisementEnum.Zijie:
                    return ZijieCodeConst.FuBenShuangBei;
                default:
                    // Like the rest, this property never returns null: it gives either a table
                    // constant or an empty string.
                    return "";
            }
        }
    }
}
