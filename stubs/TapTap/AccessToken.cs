// Stand-in for the TapTap SDK's AccessToken (TapTap.Login): the token a login answers.
using Newtonsoft.Json;

namespace TapTap.Login
{
    public class AccessToken
    {
        public string kid;
        public string accessToken;

        public string ToJson() { return JsonConvert.SerializeObject(this); }
    }
}
