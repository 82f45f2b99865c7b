/*
 * Holds the Zijie slot IDs that AdvertisementConst returns when AdvertisementEnum is Zijie, which
 * is that field's initial value in AdvertisementManager.
 */
using UnityEngine;

//字节广告位ID
public class ZijieCodeConst 
{
    /// <summary>
    /// Names must match AdvertisementConst's properties and TengXunCodeConst's constants exactly,
    /// since each getter references both by name; this table has no appid counterpart.
    /// </summary>
    public const string JiNengChongZhi = "YOUR_ZIJIE_CODE_ID_JINENGCHONGZHI";
    public const string ShuXingChongZhi = "YOUR_ZIJIE_CODE_ID_SHUXINGCHONGZHI";
    public const string TongXingZhengEWaiJiangLi = "YOUR_ZIJIE_CODE_ID_TONGXINGZHENGEWAIJIANGLI";
    public const string LiXianShuangBei = "YOUR_ZIJIE_CODE_ID_LIXIANSHUANGBEI";
    public const string ZaiXianZhanDouShuangBei = "YOUR_ZIJIE_CODE_ID_ZAIXIANZHANDOUSHUANGBEI";
    public const string ZaiXianDaojiShiShuangBei = "YOUR_ZIJIE_CODE_ID_ZAIXIANDAOJISHISHUANGBEI";
    public const string QianDaoShuangBei = "YOUR_ZIJIE_CODE_ID_QIANDAOSHUANGBEI";
    public const string ChouJiangEWai = "YOUR_ZIJIE_CODE_ID_CHOUJIANGEWAI";
    public const string ChouJiangShuaXin = "YOUR_ZIJIE_CODE_ID_CHOUJIANGSHUAXIN";
    public const string ShangDianShuaXin = "YOUR_ZIJIE_CODE_ID_SHANGDIANSHUAXIN";
    public const string ShangDianGouMai = "YOUR_ZIJIE_CODE_ID_SHANGDIANGOUMAI";
    public const string ShangDianEWaiLingQu = "YOUR_ZIJIE_CODE_ID_SHANGDIANEWAILINGQU";
    public const string BaoShiLanJieSuo = "YOUR_ZIJIE_CODE_ID_BAOSHILANJIESUO";
    /// <summary>
    /// Fourteen slots, the same set as in TengXunCodeConst.
    /// </summary>
    public const string FuBenShuangBei = "YOUR_ZIJIE_CODE_ID_FUBENSHUANGBEI";

}
