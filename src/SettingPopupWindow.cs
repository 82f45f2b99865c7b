/*
 * Settings dialog for audio volume, game speed, auto-pass and auto-restart toggles, CDK
 * redemption, quitting, and TapTap-based save upload and download. OnDialogEnter loads the current
 * values into the controls and then subscribes every handler, and OnDialogExit removes the same
 * set. Enter and exit therefore have to be called in pairs, or handlers will pile up. Upload and
 * download each open a confirmation subpanel, which is only reachable after a login check against
 * UserManager.User. A successful download stores the received game data and quits the application.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingPopupWindow : DialogBase
{
    public Slider SoundVolume;
    public Slider EffectVolume;
    public Button ConfirmBtn;
    public Toggle autoPassToggle;
    public Toggle autoRestartToggle;
    public GameObject CdkGo;
    public InputField Cdkinput;
    public Button CdkBtn;
    public Button ExitGameBtn;
    public Text GameSpeedText;
    public Slider GameSpeed;
    public UnityEngine.UI.Text VersionCode;

	public Button TapTapLogin;
	public Button UploadUserInfo;
	public Button DownloadUserInfo;
    public Text TapLoginText;

    public GameObject UploadPanel;
    public Button UploadCloseBtn;
    public Button UploadBtn;

    public GameObject DownloadPanel;
    public Button DownloadCloseBtn;
    public Button DownloadBtn;

    /// <summary>
    /// Values are read into the controls before the handlers are attached, so loading them does not
    /// trigger writes back to the audio controller or the spawner.
    /// </summary>
    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        SoundVolume.value = AudioController.Instance.GetSoundValue();
        EffectVolume.value = AudioController.Instance.GetEffectValue();
        SetClickListener();
        autoPassToggle.isOn = SingletonMono<EnemySpawner>.Instance.GetAutoPassConfig();
        autoRestartToggle.isOn = SingletonMono<EnemySpawner>.Instance.GetAutoRestartConfig();
        autoPassToggle.onValueChanged.AddListener(OnAutoPassValueChanged);
        autoRestartToggle.onValueChanged.AddListener(OnAutoRestartValueChanged);

        // The CDK section is hidden in the scene at build index 0 and shown in every other scene.
        CdkGo.SetActive(SceneManager.GetActiveScene().buildIndex != 0);

        // The slider starts at the current Time.timeScale, so any speed set earlier carries over
        // between openings.
        GameSpeed.value = Time.timeScale;
        GameSpeedText.text = string.Format("游戏加速:{0}", System.Math.Round(Time.timeScale, 1));
        VersionCode.text = Singleton<CommonUtil>.Instance.GetVersionCode().ToString();

        if (Singleton<UserManager>.Instance.User != null)
        {
            TapLoginText.text = "账号已登录";
        }
        else
        {
            TapLoginText.text = "TapTap 登录";
        }
    }
    private void CheckCdk()
    {
        SingletonMono<CdkManager>.Instance.CheckCdk(Cdkinput.text);
    }
    /// <summary>
    /// This removes every listener added in OnDialogEnter and SetClickListener, matching them one
    /// for one.
    /// </summary>
    public override void OnDialogExit()
    {
        base.OnDialogExit();
        RemoveClickListener();
        autoPassToggle.onValueChanged.RemoveListener(OnAutoPassValueChanged);
        autoRestartToggle.onValueChanged.RemoveListener(OnAutoRestartValueChanged);
    }
    private void SetClickListener()
    {
        ConfirmBtn.onClick.AddListener(ConfirmClick);
        SoundVolume.onValueChanged.AddListener(SoundVolumeChange);
        EffectVolume.onValueChanged.AddListener(EffectVolumeChange);
        CdkBtn.onClick.AddListener(CheckCdk);
        ExitGameBtn.onClick.AddListener(ExitGameClick);
        GameSpeed.onValueChanged.AddListener(SetGameSpeed);
        TapTapLogin.onClick.AddListener(TapLogin);
        UploadUserInfo.onClick.AddListener(UploadUser);
        DownloadUserInfo.onClick.AddListener(DownLoadUser);
        UploadCloseBtn.onClick.AddListener(CloseUpload);
        UploadBtn.onClick.AddListener(Upload);
        DownloadCloseBtn.onClick.AddListener(CloseDownLoad);
        DownloadBtn.onClick.AddListener(DownLoad);
    }
    private void RemoveClickListener()
    {
        ConfirmBtn.onClick.RemoveListener(ConfirmClick);
        SoundVolume.onValueChanged.RemoveListener(SoundVolumeChange);
        EffectVolume.onValueChanged.RemoveListener(EffectVolumeChange);
        CdkBtn.onClick.RemoveListener(CheckCdk);
        ExitGameBtn.onClick.RemoveListener(ExitGameClick);
        GameSpeed.onValueChanged.RemoveListener(SetGameSpeed);
        TapTapLogin.onClick.RemoveListener(TapLogin);
        UploadUserInfo.onClick.RemoveListener(UploadUser);
        DownloadUserInfo.onClick.RemoveListener(DownLoadUser);
        UploadCloseBtn.onClick.RemoveListener(CloseUpload);
        UploadBtn.onClick.RemoveListener(Upload);
        DownloadCloseBtn.onClick.RemoveListener(CloseDownLoad);
        DownloadBtn.onClick.RemoveListener(DownLoad);
    }
    /// <summary>
    /// Does nothing except show a toast when a user is already signed in. Otherwise the login flow
    /// reports back through SetTapUser.
    /// </summary>
    private void TapLogin()
    {
        if (Singleton<UserManager>.Instance.User != null)
        {
            ToastManager.Instance.ShowToast("账号已登录");
            return;
        }
        SingletonMono<TapLoginManager>.Instance.TapTapLogin(SetTapUser);
    }
    /// <summary>
    /// A null user leaves both the login state and the label as they were.
    /// </summary>
    private void SetTapUser(User user)
    {
        if (user != null)
        {
            Singleton<UserManager>.Instance.User = user;
            TapLoginText.text = "账号已登录";
        }
    }
    /// <summary>
    /// The login check here is what allows Upload to assume that UserManager.User is already set.
    /// </summary>
    private void UploadUser()
    {
        if (Singleton<UserManager>.Instance.User == null)
        {
            ToastManager.Instance.ShowToast("请先登录TapTap账户后操作");
            return;
		}
        UploadPanel.gameObject.SetActive(true);
    }
    private void CloseUpload()
    {
        UploadPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// Packs the signed-in user, the checkpoint and the game data into one request. The upload
    /// panel closes only after success. On failure it stays open so the player can try again.
    /// </summary>
    private void Upload()
    {
        var uploadInfo = new UploadUserInfo();
        uploadInfo.userInfo = Singleton<UserManager>.Instance.User;
        uploadInfo.gameInfo = new GameInfo();
        uploadInfo.gameInfo.checkpoint = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        uploadInfo.gameInfo.gameData = Singleton<UserManager>.Instance.GetGameInfo();
        SingletonMono<HttpManager>.Instance.UploadUserInfo(uploadInfo, () =>
        {
            ToastManager.Instance.ShowToast("上传存档成功！");
            CloseUpload();
        }, () => { ToastManager.Instance.ShowToast("上传存档失败！"); });
    }
    private void DownLoadUser()
    {
        if (Singleton<UserManager>.Instance.User == null)
        {
            ToastManager.Instance.ShowToast("请先登录TapTap账户后操作");
            return;
		}
        DownloadPanel.gameObject.SetActive(true);
    }
    private void CloseDownLoad()
    {
        DownloadPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// This reads User.openid directly. It relies on DownLoadUser having refused to open this panel
    /// when no user is signed in.
    /// </summary>
    private void DownLoad()
    {
        UserRequest request = new UserRequest();
        request.openid = Singleton<UserManager>.Instance.User.openid;
        SingletonMono<HttpManager>.Instance.GetGameInfo(request, GetGameInfoCallback, () => { ToastManager.Instance.ShowToast("下载存档失败！"); });
    }
    /// <summary>
    /// A null result does nothing and shows no message. A non-null result replaces the local game
    /// data and exits the application.
    /// </summary>
    private void GetGameInfoCallback(GameInfo gameInfo)
    {
        if (gameInfo != null)
        {
            Singleton<UserManager>.Instance.SetGameInfo(gameInfo);
            CloseDownLoad();
            Application.Quit();
        }
    }

    /// <summary>
    /// Passing true here, unlike the live slider handlers that pass false, marks this as the
    /// confirmed setting.
    /// </summary>
    private void ConfirmClick()
    {
        HideDialog();
        AudioController.Instance.SetSoundValue(SoundVolume.value, true);
        AudioController.Instance.SetEffectValue(EffectVolume.value, true);
    }

    /// <summary>
    /// The label rounds to one decimal place with the default round-half-to-even rule. For example,
    /// a value of 1.25 shows as 1.2 and 1.46 shows as 1.5.
    /// </summary>
    private void SetGameSpeed(float value)
    {
        Time.timeScale = value;
        GameSpeedText.text = string.Format("游戏加速:{0}", Math.Round(value, 1));
    }

    /// <summary>
    /// Reads the slider's current value, which is the same as the volume argument, and passes false
    /// because this is a live preview.
    /// </summary>
    private void SoundVolumeChange(float volume)
    {
        Debug.Log("设置声音：" + volume);
        AudioController.Instance.SetSoundValue(SoundVolume.value, false);
    }

    private void EffectVolumeChange(float volume)
    {
        Debug.Log("设置音效：" + volume);
        AudioController.Instance.SetEffectValue(EffectVolume.value, false);
    }

    private void OnAutoPassValueChanged(bool isOn)
    {
        SingletonMono<EnemySpawner>.Instance.SetAutoPassConfig(isOn);
    }

    private void OnAutoRestartValueChanged(bool isOn)
    {
        SingletonMono<EnemySpawner>.Instance.SetAutoRestartConfig(isOn);
    }

    private void ExitGameClick()
    {
        Application.Quit();
    }
}
