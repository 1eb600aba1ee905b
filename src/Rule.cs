/*
 * Pages through rule entries, showing RuleImage and RuleText at index Page, with the same
 * Next/Ahead clamping and button toggling as Reference but no unlock check. Update redraws the
 * "(n/m)" counter each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rule : MonoBehaviour {
    public int MaxPage;
    public int Page;
    public Sprite[] RuleImage = new Sprite[0];
    public string[] RuleText = new string[0];
    public GameObject AheadButton;
    public GameObject NextButton;
    private Text pagingText;
    private Text text;
    private Image image;

    // Use this for initialization
    private void Start () {
        image = this.gameObject.transform.FindChild ("Image").GetComponent <Image> ();
        // The starting Page must be a valid index into both arrays when Start runs.
        image.sprite = RuleImage [Page];

        text = this.gameObject.transform.FindChild ("Text").GetComponent <Text> ();
        text.text = RuleText [Page];

        pagingText = this.gameObject.transform.FindChild("PagingText").GetComponent<Text>();

        AheadButton.gameObject.SetActive(false);
        // The page count comes from RuleImage alone, so RuleText needs at least as many entries; 4
        // images give MaxPage 3.
        MaxPage = RuleImage.Length - 1;
    }

    // Update is called once per frame
    private void Update () {
        // Shown one-based: Page 0 with MaxPage 3 reads "(1/4)".
        pagingText.text = "(" + (Page+1) + "/" + (MaxPage+1) + ")";
    }

    void _displayRule() {
        image.sprite = RuleImage [Page];
        text.text = RuleText [Page];
    }

    public void NextPage() {
        Page++;
        if (Page >= MaxPage) {
            Page = MaxPage;
        }
        _displayRule ();
        _buttonActive ();
    }

    public void AheadPage() {
        Page--;
        if (Page <= 0) {
            Page = 0;
        }
        _displayRule ();
        _buttonActive ();
    }

    /// <summary>
    /// Page 0 shows only Next, the last page shows only Ahead, and any page in between shows both.
    /// </summary>
    private void _buttonActive() {
        if (Page <= 0){
            AheadButton.gameObject.SetActive (false);
            NextButton.gameObject.SetActive (true);
        } else if (Page >= MaxPage){
            AheadButton.gameObject.SetActive (true);
            NextButton.gameObject.SetActive (false);
        } else {
            AheadButton.gameObject.SetActive (true);
            NextButton.gameObject.SetActive (true);
        }
    }
}
