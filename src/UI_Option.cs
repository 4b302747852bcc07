/*
 * Binds the option screen's BGM and SE sliders to the volumes held by AudioManager and saved by
 * Score, and routes cancel input to the option button controller. A static instance set in Awake
 * lets the controller call back into this screen. FindObject must run before Update or
 * SetInitialFocus uses the cached controller.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// オプション画面のスライダーを司るスクリプト
/// </summary>
public class UI_Option : MonoBehaviour {

    [SerializeField]
    private GameObject UI_OptionBgmSlider;
    [SerializeField]
    private GameObject UI_OptionSeSlider;

    private GameObject UI_OptionButtonController;
    private UI_OptionButtonController UI_OptionButtonControllerComponent;
    private static UI_Option _UI_Option;
    private bool IsInitialize
    {
        get;
        set;
    }

    /// <summary>
    /// The last UI_Option to wake becomes the instance, and GetInstance returns null before any
    /// Awake has run.
    /// </summary>
    private void Awake()
    {
        _UI_Option = this;
    }

    public static UI_Option GetInstance()
    {
        return _UI_Option;
    }

    //Update is called once per frame
    void Update()
    {
        // Both the "UI Cancel" input and Escape leave the screen through the controller's
        // Button2Click.
        if (Input.GetButtonDown("UI Cancel"))
        {
            UI_OptionButtonControllerComponent.Button2Click();
        }

        // キー入力による戻るボタン
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UI_OptionButtonControllerComponent.Button2Click();
        }

    }

    /// <summary>
    /// オブジェクトを探す処理
    /// </summary>
    public void FindObject()
    {
        this.UI_OptionButtonController = GameObject.Find("UI_OptionButtonController");
        UI_OptionButtonControllerComponent = this.UI_OptionButtonController.GetComponent<UI_OptionButtonController>();
    }

    /// <summary>
    /// ローカルスコアで保存しているBgm音量・Se音量をスライダーの値に反映する
    /// </summary>
    public void Initialize()
    {
        // The flag is raised only around the SE slider assignment. Any ChangeSeVolume call
        // triggered synchronously by that assignment skips the test sound, while the BGM
        // assignment runs with the flag false.
        UI_OptionBgmSlider.GetComponent<Slider>().value = AudioManager.GetInstance().UserSetBgmSlider;
        this.IsInitialize = true; // isPointeUpが呼ばれるからここで初期化が始まったときはtrueとしておく
        UI_OptionSeSlider.GetComponent<Slider>().value = AudioManager.GetInstance().UserSetSeSlider;
        this.IsInitialize = false;
    }

    /// <summary>
    /// Bgmスライダーの値をAudioManagerクラスに格納したら、
    /// ローカルスコアに保存しておく
    /// </summary>
    public void ChangeBgmVolume()
    {
        // Rounds the slider value to the nearest int, with halves going to the even neighbor: 6.5
        // stores 6 and 6.6 stores 7. The save call comes last, after the value has been stored and
        // applied.
        int bgmValue = Mathf.RoundToInt(UI_OptionBgmSlider.GetComponent<Slider>().value);

        AudioManager.GetInstance().UserSetBgmSlider = bgmValue; // プレーヤーの設定値
        AudioManager.GetInstance().SetBgmVolume(); // AudioSourceのvolumeに反映
        Score.GetInstance().LocalSaveBgmVolume();
    }

    /// <summary>
    /// Seスライダーの値をAudioManagerクラスに格納したら、
    /// ローカルスコアに保存しておく
    /// </summary>
    public void ChangeSeVolume()
    {
        int seValue = Mathf.RoundToInt(UI_OptionSeSlider.GetComponent<Slider>().value);

        AudioManager.GetInstance().UserSetSeSlider = seValue; // プレーヤーの設定値
        AudioManager.GetInstance().SetSeVolume(); // AudioSourceのvolumeに反映
        Score.GetInstance().LocalSaveSeVolume();

        // IsInitialize=trueのとき、つまりローカルスコアにアクセスしているときは爆発音を鳴らさない
        if (!this.IsInitialize)
        {
            AudioManager.GetInstance().PlaySeShot();
        }
    }

    /// <summary>
    /// 初期化ボタン押下時の処理
    /// </summary>
    public void SetInitialVolume()
    {
        // Writes the defaults straight into the sliders. IsInitialize stays false here, so a
        // ChangeSeVolume triggered by this change does play the SE shot.
        UI_OptionBgmSlider.GetComponent<Slider>().value = Const.CO.AUDIO_INITIAL_BGM_VOLUME;
        UI_OptionSeSlider.GetComponent<Slider>().value = Const.CO.AUDIO_INITIAL_SE_VOLUME;
    }

    public void SetInitialFocus()
    {
        UI_OptionButtonControllerComponent.SetInitialFocus();
    }
}
