/*
 * Groups address and query strings as public fields on a component, so Unity serializes them and
 * their values come from scene or prefab data, not from this code. Fields ending in Test sit
 * beside their regular counterparts, and nothing here picks between them.
 */
using UnityEngine;
 
// URLをまとめた
public class ResourceServerURL : MonoBehaviour {
    public string URL_ServerScorePost;
    public string URL_ServerScorePostTest;
    public string URL_WebSite;
    public string URL_Twitter;
    public string URL_Discord;
    public string URL_OnlineManual;
    public string URL_ScoreBoardEnemy1Easy;
    public string URL_ScoreBoardEnemy2Easy;
    public string URL_ScoreBoardEnemy3Easy;
    public string URL_ScoreBoardEnemy4Easy;
    public string URL_ScoreBoardEnemy5Easy;
    public string URL_ScoreBoardEnemy1EasyTest;
    public string URL_ScoreBoardEnemy2EasyTest;
    public string URL_ScoreBoardEnemy3EasyTest;
    public string URL_ScoreBoardEnemy4EasyTest;
    public string URL_ScoreBoardEnemy5EasyTest;

    public string URL_SqlPath;
    public string URL_SqlPathTest;
    public string URL_sv;
    /// <summary>
    /// These SQL_ fields are plain strings here, and this class neither runs nor checks them.
    /// </summary>
    public string SQL_Select_lbt_info;
    public string SQL_Insert_ibt_log;
    public string output_log;
}
