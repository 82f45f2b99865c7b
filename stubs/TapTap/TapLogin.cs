// Stand-in for the TapTap SDK's TapLogin (TapTap.Login): no TapTap account here; login answers a
// profile built from the local user and machine, stable across runs in the same data folder.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using TapTap.Common;
using UnityEngine;

namespace TapTap.Login
{
    public static class TapLogin
    {
        static string clientId;
        static AccessToken token;

        public static void Init(string clientId) { TapLogin.clientId = clientId; }

        /// <summary>Completes at once with a token for the local user.</summary>
        public static Task<AccessToken> Login()
        {
            if (clientId == null) return Task.FromException<AccessToken>(new TapException(-1, "TapLogin.Init was not called"));
            token = new AccessToken { kid = LocalId("kid"), accessToken = LocalId("token") };
            return Task.FromResult(token);
        }

        /// <summary>The profile of the logged-in local user.</summary>
        public static Task<Profile> FetchProfile()
        {
            if (token == null) return Task.FromException<Profile>(new TapException(-1, "not logged in"));
            return Task.FromResult(new Profile
            {
                name = Environment.UserName,
                avatar = "",
                openid = LocalId("openid"),
                unionid = LocalId("unionid"),
            });
        }

        /// <summary>A stable id from the user name, machine name and the game's data folder.</summary>
        static string LocalId(string kind)
        {
            string seed = string.Join("|", kind, clientId, Environment.UserName, Environment.MachineName, Application.persistentDataPath);
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(seed));
            return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
        }
    }
}
