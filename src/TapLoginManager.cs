using System;
using System.Threading.Tasks;
using UnityEngine;
using TapTap.Common;
using TapTap.Login;


public class TapLoginManager : SingletonMono<TapLoginManager>
{
    void Start()
    {
        // Tap 登录
        TapLogin.Init("YOUR_TAPTAP_CLIENT_ID");
    }

    public void TapTapLogin(Action<User> loginAction)
    {
         LoginAsync(loginAction);
    }

    /// <summary>
    /// A failed or cancelled login is logged, never rethrown, and the callback gets null. The profile
    /// fetch below runs only after a successful login.
    /// </summary>
    private async Task LoginAsync(Action<User> action)
    {
        try
        {
            var token = await TapLogin.Login();
            Debug.Log($"Tap 登录成功 accessToken: {token.ToJson()}");
        }
        catch (Exception exception)
        {
            if (exception is TapException e)
            {
                Debug.Log($"encounter exception:{e.code} message:{e.message}");
                if (e.code == 80002)
                {
                    Debug.Log("登录取消");
                }
            }
            action?.Invoke(null);
            return;
        }
        // Any exception from this fetch is not caught here.
        var profile = await TapLogin.FetchProfile();
        Debug.Log($"TestUser 登录成功 profile: {profile.ToJson()}");
        
        User user = new User();
        user.Avatar = profile.avatar;
        user.name = profile.name;
        user.openid = profile.openid;
        user.unionid = profile.unionid;
        
        // The callback gets the four profile fields copied into a new User. A null callback is
        // skipped.
        action?.Invoke(user);
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
