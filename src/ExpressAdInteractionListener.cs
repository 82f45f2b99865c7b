/*
 * Receives express ad events (click, show, render success or error, close) and only logs each one.
 * The message includes the type number given at construction.
 */
using UnityEngine;

public sealed class ExpressAdInteractionListener : ByteDance.Union.IExpressAdInteractionListener 
{
    /// <summary>
    /// Used only in the log messages, so it tells apart the output of listeners built with
    /// different types; no event changes behavior by it.
    /// </summary>
    private int type;
    public ExpressAdInteractionListener(int type)
    {
        this.type = type;
    }

    public void OnAdClicked(ByteDance.Union.ExpressAd ad)
    {
        Debug.LogError("express OnAdClicked,type:"+type);
    }

    public void OnAdShow(ByteDance.Union.ExpressAd ad)
    {
        Debug.LogError("express OnAdShow,type:" + type);
    }

    public void OnAdViewRenderError(ByteDance.Union.ExpressAd ad, int code, string message)
    {
        Debug.LogError("express OnAdViewRenderError,type:" + type);
    }

    public void OnAdViewRenderSucc(ByteDance.Union.ExpressAd ad, float width, float height)
    {
        Debug.LogError("express OnAdViewRenderSucc,type:" + type);
    }
	public void OnAdClose(ByteDance.Union.ExpressAd ad)
	{
        Debug.LogError("express OnAdClose,type:" + type);
    }
}
