using UnityEngine;

/// <summary>
/// The 3-minute round: the seconds left count down each frame unless paused.
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager>
{
    public float Calorie;
    public int MyRank;

    [SerializeField]
    private float textDisplayTime = 2f; // TextDisplayUIのメッセージ表示秒数

    private float timer = 180f;
    private bool isPause;

    // Update is called once per frame
    void Update()
    {
        if (!isPause && timer > 0)
        {
            timer = System.Math.Max(0f, timer - Time.deltaTime);
        }
    }

    public float GetTimer()
    {
        return timer;
    }

    public void Pause(bool flag)
    {
        isPause = flag;
    }

    public float GetTextDisplayTime()
    {
        return textDisplayTime;
    }
}
