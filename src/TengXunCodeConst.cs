/*
 * Holds the TengXun slot IDs that AdvertisementConst returns when AdvertisementEnum is TengXun,
 * one const per slot, with names that mirror ZijieCodeConst.
 */
using UnityEngine;

//腾讯广告位ID
public class TengXunCodeConst 
{
    //appid
    public static string appid = "YOUR_TENGXUN_APP_ID";

    /// <summary>
    /// Const values are compiled into each referencing assembly, so changing one requires
    /// rebuilding those callers.
    /// </summary>
    public const string JiNengChongZhi = "YOUR_TENGXUN_CODE_ID_JINENGCHONGZHI";
    public const string ShuXingChongZhi = "YOUR_TENGXUN_CODE_ID_SHUXINGCHONGZHI";
    public const string TongXingZhengEWaiJiangLi = "YOUR_TENGXUN_CODE_ID_TONGXINGZHENGEWAIJIANGLI";
    public const string LiXianShuangBei = "YOUR_TENGXUN_CODE_ID_LIXIANSHUANGBEI";
    public const string ZaiXianZhanDouShuangBei = "YOUR_TENGXUN_CODE_ID_ZAIXIANZHANDOUSHUANGBEI";
    public const string ZaiXianDaojiShiShuangBei = "YOUR_TENGXUN_CODE_ID_ZAIXIANDAOJISHISHUANGBEI";
    public const string QianDaoShuangBei = "YOUR_TENGXUN_CODE_ID_QIANDAOSHUANGBEI";
    public const string ChouJiangEWai = "YOUR_TENGXUN_CODE_ID_CHOUJIANGEWAI";
    public const string ChouJiangShuaXin = "YOUR_TENGXUN_CODE_ID_CHOUJIANGSHUAXIN";
    public const string ShangDianShuaXin = "YOUR_TENGXUN_CODE_ID_SHANGDIANSHUAXIN";
    public const string ShangDianGouMai = "YOUR_TENGXUN_CODE_ID_SHANGDIANGOUMAI";
    public const string ShangDianEWaiLingQu = "YOUR_TENGXUN_CODE_ID_SHANGDIANEWAILINGQU";
    public const string BaoShiLanJieSuo = "YOUR_TENGXUN_CODE_ID_BAOSHILANJIESUO";
    public const string FuBenShuangBei = "YOUR_TENGXUN_CODE_ID_FUBENSHUANGBEI";
}
