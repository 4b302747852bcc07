/*
 * A component-based singleton that owns one Score2 added at Start and keeps a player name. Awake
 * stores the instance for GetInstance, and LoadPlayerName fills PlayerName from PlayerPrefs.
 * Score2.StartCount reads that name, so it should be loaded before counting starts.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Image = UnityEngine.UI.Image;

public class ScoreManager2 : MonoBehaviour
{
    // シングルトンのため、staticなフィールドを定義
    private static ScoreManager2 _scoreManager2;

    private Score2 nowScore;

    public string PlayerName { get; set; }

    // UnityEngine.ObjectがNewされたとき１回動く
    private void Awake()
    {
        // staticなフィールドに自身を格納
        _scoreManager2 = this;
    }

    // staticなフィールドから取得してインスタンスを返す
    public static ScoreManager2 GetInstance()
    {
        // staticなフィールドに自身を返す
        return _scoreManager2;
    }

    // スタート
    private void Start()
    {
        // Adds a new Score2 to this same GameObject; each time Start runs, another Score2 is
        // added.
        this.nowScore = gameObject.AddComponent<Score2>();
    }

    // 毎フレーム（１秒60回くらい）呼ばれる
    private void Update()
    {

    }

    public void LoadPlayerName()
    {
        // A missing "playerName" key yields an empty string.
        PlayerName = PlayerPrefs.GetString("playerName");
    }

    public void StartCount()
    {
    }

    public void SaveScore()
    {
    }

}
