/*
 * Holds a score, a rank and a static count of result-ad views, and reports Application.version.
 */
using UnityEngine;

public class GameTitleManager : SingletonMonoBehaviour<GameTitleManager>
{
    public static int MoveAdsCnt; // リザルトの広告視聴回数
    public long Score;
    public int MyRank;

    public string GetAppVersion()
    {
        return Application.version;
    }
}
