/*
 * Counts play time each frame after StartCount resets the run fields and sets isCounting, and adds
 * nothing until then. StartCount takes the player name from ScoreManager2's instance.
 */
using System;
using UnityEngine;
public class Score2 : MonoBehaviour
{
    public string GameName { get; set; }
    float PlayTime { get; set; }
    int Bombed { get; set; }
    string Date { get; set; }
    string PlayerName { get; set; }

    private bool isCounting;


    private void Update()
    {
        if (isCounting)
        {
            PlayTime += Time.deltaTime;
        }
    }

    // プレイ記録を開始する
    public void StartCount(String gameName, string playerName)
    {
        GameName = gameName;
        PlayTime = 0;
        Bombed = 0;
        Date = this.nowDateString();
        // The playerName argument is not used here, and ScoreManager2.GetInstance() must return an
        // instance or this line throws.
        PlayerName = ScoreManager2.GetInstance().PlayerName;
        isCounting = true;
    }

    private string nowDateString()
    {
        return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
    }
}
