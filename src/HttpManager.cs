/*
 * Sends JSON POST requests to the game server to upload user info, fetch saved game data and fetch
 * rank. Each public method starts a coroutine that serializes its argument with camelCase names,
 * builds the request in PostRequest from ApiPath plus a route, and waits for it. A network or HTTP
 * error invokes faildAction; otherwise the body is parsed where needed and successAction is
 * invoked. Success rests only on the transport and the HTTP status, since the code field of a
 * parsed response is not read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class HttpManager : SingletonMono<HttpManager>
{
    /// <summary>
    /// The routes are appended without a separator, so this base must keep its trailing slash: the
    /// base plus "hero/login" yields ".../hero/login".
    /// </summary>
    private string ApiPath = "https://api.example/";

    //用户接口
    private string UploadUserInfoURI = "hero/login";
    //获取排行接口
    private string GetUserRankURI = "hero/rankingList";
    //获取存档数据
    private string GetGameInfoURI = "hero/getGameData";

    //上传用户信息
    public void UploadUserInfo(UploadUserInfo uploadUserInfo,Action successAction,Action faildAction)
    {
        StartCoroutine(UploadUserInfoRequest(uploadUserInfo, successAction, faildAction));
    }
    IEnumerator UploadUserInfoRequest(UploadUserInfo uploadUserInfo, Action successAction, Action faildAction)
    {
        string uri = ApiPath + UploadUserInfoURI;
        // With the camelCase resolver, a field such as User.Avatar is sent as "avatar", while name
        // stays "name".
        string body = JsonObjectSerializer.Instance.Serialize(uploadUserInfo);
        Debug.Log("uri:" + uri + ";body" + body);
        UnityWebRequest www = PostRequest(uri, body);
        //发送https post请求
        yield return www.SendWebRequest();

        // isNetworkError covers connection failures, and isHttpError covers replies with an error
        // status such as 404 or 500.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.LogError(www.error);
            faildAction?.Invoke();
        }
        else
        {
            // Show results as text
            Debug.Log("上传用户信息接口返回");
            Debug.Log(www.downloadHandler.text);

            // The upload's response text is only logged, and successAction receives no data.
            successAction?.Invoke();
        }
    }
    //获取存档
    public void GetGameInfo(UserRequest userRequest, Action<GameInfo> successAction, Action faildAction)
    {
        StartCoroutine(GetGameInfoRequest(userRequest, successAction, faildAction));
    }
    IEnumerator GetGameInfoRequest(UserRequest userRequest, Action<GameInfo> successAction, Action faildAction)
    {
        string uri = ApiPath + GetGameInfoURI;
        string body = JsonObjectSerializer.Instance.Serialize(userRequest);
        Debug.Log("uri:" + uri + ";body" + body);
        UnityWebRequest www = PostRequest(uri, body);
        //发送https post请求
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.LogError(www.error);
            faildAction?.Invoke();
        }
        else
        {
            Debug.Log("获取存档返回");
            Debug.Log(www.downloadHandler.text);
            // A null result means the body failed to parse, because Deserialize catches the
            // exception.
            GameInfoRepose response = JsonObjectSerializer.Instance.Deserialize<GameInfoRepose>(www.downloadHandler.text);
            if (response == null)
            {
                Debug.LogError("序列化失败");
                faildAction?.Invoke();
                yield break;
            }

            // Only the data member reaches the caller; code, message and timestamp are dropped.
            successAction?.Invoke(response.data);
        }
    }

    public void GetUserRank(UserRequest userRankRequest, Action<UserRankResponse> successAction, Action faildAction)
    {
        StartCoroutine(GetUserRankRequest(userRankRequest, successAction, faildAction));
    }
    IEnumerator GetUserRankRequest(UserRequest userRankRequest, Action<UserRankResponse> successAction, Action faildAction)
    {
        string uri = ApiPath + GetUserRankURI;
        string body = JsonObjectSerializer.Instance.Serialize(userRankRequest);
        Debug.Log("uri:" + uri + ";body" + body);
        UnityWebRequest www = PostRequest(uri, body);
        //发送https post请求
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.LogError(www.error);
            faildAction?.Invoke();

        }
        else
        {
            // Show results as text
            Debug.Log("用户排行接口返回");
            Debug.Log(www.downloadHandler.text);
            UserRankResponse response = JsonObjectSerializer.Instance.Deserialize<UserRankResponse>(www.downloadHandler.text);
            if (response == null)
            {
                Debug.LogError("序列化失败");
                faildAction?.Invoke();
                yield break;
            }
            Debug.Log(response.message);
            // Unlike GetGameInfo, this passes on the whole response, including its HttpBody
            // fields.
            successAction?.Invoke(response);
        }
    }

    //UnityWebRequest post请求
    private UnityWebRequest PostRequest(string uri, string body)
    {
        // The JSON string is encoded as UTF-8 to match the charset named in the header.
        byte[] bodyRaw = Encoding.UTF8.GetBytes(body);
        UnityWebRequest request = new UnityWebRequest(uri,"POST")
        {
            uploadHandler = new UploadHandlerRaw(bodyRaw),
        };
        request.SetRequestHeader("Content-Type", "application/json;charset=UTF-8");
        // A buffer download handler is needed so that downloadHandler.text can be read after the
        // request finishes.
        request.downloadHandler = new DownloadHandlerBuffer();
        return request;
    }
}
