/*
 * Shows a message on this object's child Text, then hides the whole object after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextDisplayUI : MonoBehaviour {
    private Text text;

    public void displayCanvas(string str)
    {
        // Activated before the lookup so the child can be found.
        gameObject.SetActive(true);
        text = transform.FindChild("Text").gameObject.GetComponent<Text>();
        text.text = str;
        // Invoke is by method name, so renaming offDisplayCanvas stops the hide.
        CancelInvoke("offDisplayCanvas");
        Invoke("offDisplayCanvas", GameManager.Instance.GetTextDisplayTime());
    }

    public void displayCanvas(string str, float time)
    {
        gameObject.SetActive(true);
        text = transform.FindChild("Text").gameObject.GetComponent<Text>();
        text.text = str;
        // Cancelling first lets a new message restart the countdown, so an earlier pending hide
        // cannot cut it short.
        CancelInvoke("offDisplayCanvas");
        Invoke("offDisplayCanvas", time);
    }

    public void offDisplayCanvas()
    {
        gameObject.SetActive(false);
    }
}
