/*
 * Stores the user name and an integer review flag in Unity PlayerPrefs under two fixed keys. Each
 * save writes the value and flushes it at once with PlayerPrefs.Save, and each load returns a
 * default when nothing was ever stored.
 */
using UnityEngine;

public class PlayerPrefsManager : SingletonMonoBehaviour<PlayerPrefsManager>
{
    /// <summary>
    /// PlayerPrefs finds values by key string, so changing either key leaves earlier saved values
    /// unreadable.
    /// </summary>
    private const string USER_NAME_KEY = "UserName";
    private const string USER_REVIEW_KEY = "UserReview";

    /*--------------------------------------------------------------------------------*/
    // ユーザーネームセーブ
    /*--------------------------------------------------------------------------------*/
    public void SaveUserName(string str)
    {
        PlayerPrefs.SetString(USER_NAME_KEY, str);
        PlayerPrefs.Save();
    }

    /*--------------------------------------------------------------------------------*/
    // ユーザーネームロード
    /*--------------------------------------------------------------------------------*/
    public string LoadUserName()
    {
        // Returns "username" until SaveUserName has run; PlayerStatusUI shows this result after
        // "userID ".
        return PlayerPrefs.GetString(USER_NAME_KEY, "username");
    }

    /*--------------------------------------------------------------------------------*/
    // レビューフラグセーブ
    /*--------------------------------------------------------------------------------*/
    public void SaveUserReviewFlag(int num)
    {
        PlayerPrefs.SetInt(USER_REVIEW_KEY, num);
        PlayerPrefs.Save();
    }

    /*--------------------------------------------------------------------------------*/
    // レビューフラグロード
    /*--------------------------------------------------------------------------------*/
    public int LoadUserReviewFlag()
    {
        // Returns 0 when no flag has been saved, so 0 cannot be told apart from an explicit save
        // of 0.
        return PlayerPrefs.GetInt(USER_REVIEW_KEY, 0);
    }
}
