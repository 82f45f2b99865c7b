/*
 * Runs the start screen. The start button hides itself, shows the progress widgets and loads the
 * placement scene in the background, while the settings button opens the settings dialog. Start
 * also plays the title music, keeps the screen awake and calls TapDBManager's InitSDK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Entry : MonoBehaviour
{
    public Button startGameBtn;
    public Button settingsButton;

    private AsyncOperation async;
    private float progressValue;
    public Text progressText;
    public Slider progressSlider;

    // Start is called before the first frame update
    public void Start()
    {
        startGameBtn.onClick.AddListener(() =>
        {
            startGameBtn.gameObject.SetActive(false);//设置开始按钮不可见
            // Started by name, so a rename of LoadScene is only caught at run time.
            StartCoroutine("LoadScene");
            progressText.gameObject.SetActive(true);
            progressSlider.gameObject.SetActive(true);
        });
        settingsButton.onClick.AddListener(() =>
        {
            DialogManager.Instance.ShowDialog(DialogType.SettingPopupDialog, null);
        });
        AudioController.Instance.BGMPlay("start_game", 1f);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        TapDBManager.Instance.InitSDK();
    }

    IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync("PlaceMentScene");
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            // With activation held, Unity's reported progress stops at 0.9, so dividing by 0.9
            // maps it to 0..1. Activation is allowed once the scaled value reaches 0.9, that is a
            // raw progress of 0.81, and the music stops at the same point.
            progressValue = async.progress / 0.9f;
            progressSlider.value = progressValue;
            progressText.text = progressValue.ToString("p");
            if (progressValue >= 0.9)
            {
                async.allowSceneActivation = true;
                AudioController.Instance.BGMStop();
            }
            yield return null;
        }
    }
}
