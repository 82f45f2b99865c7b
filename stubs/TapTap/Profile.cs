// Stand-in for the TapTap SDK's Profile (TapTap.Login): the logged-in user's public profile.
using Newtonsoft.Json;

namespace TapTap.Login
{
    public class Profile
    {
        public string name;
        public string avatar;
        public string openid;
        public string unionid;

        public string ToJson() { return JsonConvert.SerializeObject(this); }
    }
}
