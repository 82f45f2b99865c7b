/*
 * Starts the TapDB SDK with the app ID, the "taptap" channel and the app version, turns on
 * advertiser ID collection, and sets the user ID.
 */
using TapTap.TapDB;
using UnityEngine;
public class TapDBManager : Singleton<TapDBManager>
{
    string Appid = "YOUR_TAPDB_APP_ID";
    public void InitSDK()
    {
        TapDB.Init(Appid, "taptap", Application.version, true);
        TapDB.AdvertiserIDCollectionEnabled(true);
    }

    public void SetUser(string userid)
    {
        Debug.Log("TapDBManager SetUser");
        TapDB.SetUser(userid);
    }
}
