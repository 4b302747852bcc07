/*
 * Updates the in-game score header every frame: current and best time, hit count, enemy HP bar,
 * and a "press Z" hint. FindObject must run first, because it caches every Text, Slider and Score
 * reference that Inititialize and Update use, and it also calls Score.Initialize. Inititialize
 * resets the text colours and shows the hint only while stage one is uncleared. RedOut starts a
 * coroutine that flashes the score and time text red and fades it back to white through the shared
 * green and blue fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_UpperScore : MonoBehaviour
{
    [SerializeField] GameObject UI_UpperScoreHpBar;
    [SerializeField] GameObject UI_UpperScorePressZ;
    Slider UI_UpperScoreHpBarSlider;
    /// <summary>
    /// The slider's maxValue floored to an int, read once in FindObject.
    /// </summary>
    private int hpSliderMaxValue;
    private float hpWariai;
    private float hp;
    private int menuSelected;

    GameObject UI_UpperScoreText;
	GameObject UI_UpperScoreTime;
	GameObject UI_UpperScoreBestTimeTime;
	GameObject UI_UpperScorePenaltyTime;
	GameObject UI_UpperScoreEnemyHP;
	GameObject UI_UpperScoreEnemyMaxHP;
	GameObject UI_UpperScoreBombed;

    [SerializeField] GameObject UI_UpperScoreInGameHelpPanel1;
    [SerializeField] GameObject UI_UpperScoreInGameHelpPanel2;

    Text UI_UpperScoreTextText;
    Text UI_UpperScoreTimeText;
    Text UI_UpperScoreBestTimeTimeText;
    Text UI_UpperScoreBombedText;

    GameObject Score;
    Score ScoreComponent;

    float green;
    float blue;
    /// <summary>
    /// The hit count from Score, read again each frame.
    /// </summary>
    private int bombed;

    public void Inititialize()
    {
        UI_UpperScoreTextText.color = new Color(1, 1, 1, 1);
        UI_UpperScoreTimeText.color = new Color(1, 1, 1, 1);

        if(ScoreComponent.isClearedStageOne())
        {
            UI_UpperScorePressZ.SetActive(false);
        }
        else 
        {
            UI_UpperScorePressZ.SetActive(true);
        }
    }

    void Update()
    {
		// The "##0.000" format always keeps three decimals and at least one integer digit, e.g.
		// 5.2 becomes "5.200" and 123.4567 becomes "123.457".
		UI_UpperScoreTimeText.text = ScoreComponent.GetTime().ToString("##0.000");
		UI_UpperScoreBestTimeTimeText.text = ScoreComponent.GetBestTime().ToString("##0.000");
        this.bombed = ScoreComponent.GetBombed();
        // With zero hits, the hit label and both help panels are hidden; with any other count they
        // are shown with the count.
        if(bombed == 0)
        {
            this.UI_UpperScoreBombed.SetActive(false);
            this.UI_UpperScoreInGameHelpPanel1.SetActive(false);
            this.UI_UpperScoreInGameHelpPanel2.SetActive(false);
        }
        if(bombed != 0)
        {
            this.UI_UpperScoreBombed.SetActive(true);
            this.UI_UpperScoreInGameHelpPanel1.SetActive(true);
            this.UI_UpperScoreInGameHelpPanel2.SetActive(true);
            UI_UpperScoreBombedText.text = "被弾 " + bombed;
        }

        if(GameManager.GetInstance().IsPlayNow)
        {
            // Enemy HP as a fraction of its initial HP, snapped to 0 or 1 within half a percent of
            // either end, then scaled to the slider and floored. With a max of 100 and HP 450/1000
            // the bar shows 45; at 996/1000 the fraction snaps to 1 and the bar shows 100.
            hpWariai = (float)GameManager.GetInstance().GetEnemyHp() / (float)GameManager.GetInstance().GetInitialEnemyHp();
            if(hpWariai < 0.005f)
            {
                hpWariai = 0;
            }
            if(hpWariai > 0.995f)
            {
                hpWariai = 1;
            }
            hp = Mathf.FloorToInt(hpSliderMaxValue * hpWariai);
            UI_UpperScoreHpBarSlider.value = hp;
        }
        // The hint disappears as soon as any object tagged PlayerBullet exists, i.e. once the
        // player has fired.
        if(UI_UpperScorePressZ.activeSelf)
        {
            foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("PlayerBullet"))
            {
                UI_UpperScorePressZ.SetActive(false);
            }

        }
    }

    /// <summary>
	/// 自信を探し、値を代入する
	/// </summary>
	public void FindObject()
	{
        // Must be called before Inititialize or the first Update; it also sets placeholder texts
        // until Update overwrites the time fields.
        this.UI_UpperScoreText = GameObject.Find("UI_UpperScoreText");
        this.UI_UpperScoreTime = GameObject.Find("UI_UpperScoreTime");
        this.UI_UpperScoreBestTimeTime = GameObject.Find("UI_UpperScoreBestTimeTime");
        this.UI_UpperScorePenaltyTime = GameObject.Find("UI_UpperScorePenaltyTime");
        this.UI_UpperScoreEnemyHP = GameObject.Find("UI_UpperScoreEnemyHP");
        this.UI_UpperScoreEnemyMaxHP = GameObject.Find("UI_UpperScoreEnemyMaxHP");
        this.UI_UpperScoreBombed =  GameObject.Find("UI_UpperScoreBombed");

		UI_UpperScoreTextText = this.UI_UpperScoreText.GetComponent<Text>();
        UI_UpperScoreTimeText = UI_UpperScoreTime.GetComponent<Text>();
        UI_UpperScoreBombedText = UI_UpperScoreBombed.GetComponent<Text>();
        UI_UpperScoreBestTimeTimeText = UI_UpperScoreBestTimeTime.GetComponent<Text>();

        this.Score = GameObject.Find("Score");
        ScoreComponent = Score.GetComponent<Score>();
        Score.GetComponent<Score>().Initialize();

        UI_UpperScoreTime.GetComponent<Text>().text = "000.000";
        UI_UpperScoreBestTimeTime.GetComponent<Text>().text = "000.000";
        UI_UpperScoreEnemyHP.GetComponent<Text>().text = "0000";
        UI_UpperScoreEnemyMaxHP.GetComponent<Text>().text = "/0000";

        UI_UpperScoreHpBarSlider = UI_UpperScoreHpBar.GetComponent<Slider>();
        hpSliderMaxValue = Mathf.FloorToInt(UI_UpperScoreHpBarSlider.maxValue);

        // Green and blue start at full, so the text is white until RedOut runs.
        this.green = 1;
        this.blue = 1;
	}

    public void RedOut()
    {
        StartCoroutine(RedOutCoroutine());
    }

    /// <summary>
    /// Turns the text pure red, holds it for 20 end-of-frame waits, then raises green and blue by
    /// 0.1 every 5 frames until green reaches 1, which takes about ten steps. It then forces white.
    /// Green and blue are fields, so a second RedOut during a fade resets them to 0 and both
    /// coroutines then step them.
    /// </summary>
    IEnumerator RedOutCoroutine()
    {
        var wait = new WaitForEndOfFrame();
        green = 0;
        blue = 0;
        UI_UpperScoreTextText.color = new Color(1, green, blue, 1);
        UI_UpperScoreTimeText.color = new Color(1, green, blue, 1);

        for(int i = 0; i < 20; i++)
        {
            yield return wait;
        }
        while(green < 1)
        {
            UI_UpperScoreTextText.color = new Color(1, green, blue, 1);
            UI_UpperScoreTimeText.color = new Color(1, green, blue, 1);

            for(int i = 0; i < 5; i++)
            {
                yield return wait;
            }
            green += 0.1f;
            blue += 0.1f;
        }

        UI_UpperScoreTextText.color = new Color(1, 1, 1, 1);
        UI_UpperScoreTimeText.color = new Color(1, 1, 1, 1);
    }
}
