/*
 * Posts a Twitter message with a screenshot through LegacySocialConnector when the share button is
 * pressed. Inspector flags pick the mode: the in-game share adds a one-time gold bonus and is then
 * blocked, the result share includes the player's gold total, and the other modes post a generic
 * message. The Share coroutine captures the screen, shows a spinner, waits for the image file,
 * then posts.
 */
using UnityEngine;
using System.Collections;

public class SocialShare : MonoBehaviour
{
    public bool Game;
    public bool Result;
    public bool ShareTweet;
    public Click click;
    public int ShareAddGold;

    private string texture_url;
    private bool _shareFlag;

    public void OnPushShare()
    {
        if (Game)
        {
            // _shareFlag is set only by _shareIncentive when ShareAddGold is above 0, so with no
            // bonus the in-game share can repeat.
            if (_shareFlag) return;

            StartCoroutine(Share(false));
            // The bonus is added as soon as the coroutine starts, before the post is sent.
            _shareIncentive();
            GameManager.Instance.Pause(false);
        }
        else if(Result) StartCoroutine(Share(true));
        else if(ShareTweet) StartCoroutine(Share(false));
        else StartCoroutine(Share(false));
    }

    private IEnumerator Share(bool result)
    {
        // The screenshot file appears later, so the loop polls once per frame until it exists with
        // a nonzero size. An earlier share's file is removed first, and the wait gives up after 10 s.
        Application.CaptureScreenshot("screenShot.png");
        texture_url = Application.persistentDataPath + "/screenShot.png";
        if (System.IO.File.Exists(texture_url)) System.IO.File.Delete(texture_url);
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
        long filesize = 0;
        float time = 0f;

        // filesize stays 0 while the file is missing or still empty.
        while (filesize == 0)
        {
            yield return null;
            // Accumulates frame time; at 60 fps the 10 s limit is about 600 frames.
            time += Time.deltaTime;
            if (time > 10f)
            {
                Handheld.StopActivityIndicator();
                // On timeout the spinner stops and nothing is posted.
                yield break;
            }

            var fi = new System.IO.FileInfo(texture_url);
            if (fi.Exists) filesize = fi.Length;
        }

        Handheld.StopActivityIndicator();

        if (result)
        {
            // click.gold is formatted through CurrencyManager's kansuji conversion and placed
            // after "3分間で".
            string text = "#招き猫くりっかー \n" + "3分間で" + CurrencyManager.Instance.GetCurrencyIntoStringForKansuji(click.gold) + "！" + "\n新ジャンルのスピードクリッカーに挑戦！\n[iOS] まもなく配信 \n[Android]";
            string url = "https://app.example/download";

            LegacySocialConnector.PostMessage(LegacySocialConnector.ServiceType.Twitter, text, url, texture_url);
        }else {
            string text = "#招き猫くりっかー \n" + "3分間でいくらお金を増やせるか勝負だ！\n新ジャンルのスピードクリッカーに挑戦！\n[iOS] まもなく配信 \n[Android]";
            string url = "https://app.example/download";
            LegacySocialConnector.PostMessage(LegacySocialConnector.ServiceType.Twitter, text, url, texture_url);
        }
    }

    private void _shareIncentive() {
        // Grants ShareAddGold only once per component, and only for a positive amount.
        if(!_shareFlag && ShareAddGold > 0) {
            click.gold += ShareAddGold;
            _shareFlag = true;
        }
    }
}
