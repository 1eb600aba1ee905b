/*
 * Rewrites a UI Text every frame, choosing the content by the boolean mode fields set in the
 * inspector: remaining time, a result message with calories, app version, user name, or world
 * rank. Each mode reads live values from GameManager, GameTitleManager, PlayerPrefsManager or the
 * Click reference. If several flags are set, every matching block runs in turn, and the last one
 * written in Update is what stays on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatusUI : MonoBehaviour
{
    public Click click;
    public bool Timer;
    public bool Result;
    public bool AppVer;
    public bool UserName;
    public bool Rank;
    public bool TitleRank;

    private Text text;

    // Use this for initialization
    void Start()
    {
        // Cached once, so the Text must sit on this same GameObject.
        text = GetComponent<Text>();

    }

    // Update is called once per frame
    void Update()
    {
        if(Timer)
        {
            float time = GameManager.Instance.GetTimer();
            if (time > 0)
            {
                // For example, time 125.7 gives Floor(125.7/60)=2 and Floor(125.7%60)=5, shown as
                // "残り02分05秒".
                text.text = "残り" + string.Format("{0:00}分{1:00}秒", System.Math.Floor(time / 60), System.Math.Floor(time % 60));
            }
            else
            {
                text.text = "TIME UP!!";
            }
        }

        if(Result)
        {
            long _gold = click.gold;
            // "F2" keeps two decimals, so a calorie value of 3.5 prints as "3.50".
            string _calorie = GameManager.Instance.Calorie.ToString("F2");

            // The chain picks the first band whose upper bound is above gold. For example,
            // 7,000,000,000,000 fails every test up to 5e12 and lands in the below-1e13 branch. C#
            // types these large literals as long.
            if(_gold < 5000000000)
            {
                text.text = "遊び方を見て研究ニャ！\n" + "約" + _calorie + "kcalくらい消費かもニャ！";
            }
            else if (_gold < 10000000000)
            {
                text.text = "遊び方を見て研究ニャ！\n" + "約" + _calorie + "kcalくらい消費かもニャ！";
            }
            else if (_gold < 50000000000)
            {
                text.text = "タップとアイテムが足りないニャ！\n" + "約" + _calorie + "kcalくらい消費かもニャ！";
            }
            else if (_gold < 100000000000)
            {
                text.text = "1000億円で顔が変化するニャ！？\n" + "約" + _calorie + "kcalくらい消費かもニャ！";
            }
            else if (_gold < 500000000000)
            {
                text.text = "5000億円で何かが起こるニャ！？\n" + "約" + _calorie + "kcalくらい消費かもニャ！";
            }
            else if (_gold < 1000000000000)
            {
                text.text = "1兆円であの顔に・・・！？\n" + "約" + _calorie + "kcalくらい消費かもニャ！";
            }
            else if (_gold < 5000000000000)
            {
                text.text = "5兆円でギャンブラー顔になる！？\n" + "約" + _calorie + "kcalくらい消費かもニャ！";
            }
            else if (_gold < 10000000000000)
            {
                text.text = "10兆円でシークレット顔になるニャ！\n" + "約" + _calorie + "kcalくらい消費かもニャ！";
            }
            else if (_gold >= 10000000000000)
            {
                text.text = "伝説のねこを探す旅にでるニャ！\n" + "約" + _calorie + "kcalくらい消費かもニャ！";
            }
        }

        if (AppVer)
        {
            string appVer = GameTitleManager.Instance.GetAppVersion();
            text.text = "ver " + appVer;
        }

        if (UserName)
        {
            string username = PlayerPrefsManager.Instance.LoadUserName();
            text.text = "userID " + username;
        }

        if (Rank)
        {
            int rank = GameManager.Instance.MyRank;
            // A rank of 0 or below shows the in-progress label instead of a position; rank 12
            // shows "12位".
            string _rank = rank <= 0 ? "集計中" : rank + "位";
            text.text = "世界ランキング <color=red>" + _rank + "</color>";
        }

        if (TitleRank)
        {
            // Uses the same rule as the in-game rank, but reads the rank held by GameTitleManager
            // for the title screen.
            int rank = GameTitleManager.Instance.MyRank;
            string _rank = rank <= 0 ? "集計中" : rank + "位";
            text.text = "世界ランキング <color=red>" + _rank + "</color>";
        }

    }
}
