/*
 * Pages through cat entries, where each page shows a sprite, title and body taken from parallel
 * inspector arrays at index Page. Entries after the first unlock only when the score read from
 * GameTitleManager reaches a threshold. The Next and Ahead buttons call NextPage and AheadPage,
 * which clamp Page, redraw through _displayRule and then set the button visibility. Update keeps
 * the "(n/m)" counter current.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reference : MonoBehaviour {
    public int MaxPage;
    public int Page;
    /// <summary>
    /// MaxPage comes from this array's length, so TitleText and BodyText need at least as many
    /// entries.
    /// </summary>
    public Sprite[] CatImage = new Sprite[0];
    public string[] TitleText = new string[0];
    public string[] BodyText = new string[0];
    public GameObject AheadButton;
    public GameObject NextButton;
    private Text pagingText;
    private Text _titleText;
    private Text _bodyText;
    private Image image;
    private Image s_image;

    // Use this for initialization
    private void Start () {
        // Each lookup needs a child with the given name: Image, S_Image, TitleText, BodyText and
        // PagingText.
        image = this.gameObject.transform.FindChild ("Image").GetComponent <Image> ();
        // Start shows the entry for the starting Page directly, without the unlock check in
        // _displayRule.
        image.sprite = CatImage [Page];

        s_image = this.gameObject.transform.FindChild("S_Image").GetComponent<Image>();
        // S_Image starts hidden; _displayRule shows it only when a page is locked.
        s_image.gameObject.SetActive(false);

        _titleText = this.gameObject.transform.FindChild ("TitleText").GetComponent <Text> ();
        _titleText.text = TitleText [Page];

        _bodyText = this.gameObject.transform.FindChild("BodyText").GetComponent<Text>();
        _bodyText.text = BodyText[Page];

        pagingText = this.gameObject.transform.FindChild("PagingText").GetComponent<Text>();

        // The back button is hidden as if on the first page; _buttonActive only runs after a page
        // change.
        AheadButton.gameObject.SetActive(false);
        // MaxPage is the last index: 6 sprites give MaxPage 5, and page 0 shows as "(1/6)".
        MaxPage = CatImage.Length - 1;
    }

    // Update is called once per frame
    private void Update () {
        pagingText.text = "(" + (Page + 1) + "/" + (MaxPage + 1) + ")";
    }

    void _displayRule() {
        // The score is read on every redraw, so a higher score unlocks pages without rebuilding
        // the viewer.
        long _gold = GameTitleManager.Instance.Score;

        // Each page has a rising threshold, from 1e11 for page 1 up to 1e13 for page 5. A score of
        // 6e11 unlocks pages 0 to 2, and page 3 falls through to the locked branch.
        if (Page == 0 && _gold >= 0)
        {
            s_image.gameObject.SetActive(false);
            image.sprite = CatImage[Page];
            _titleText.text = TitleText[Page];
            _bodyText.text = BodyText[Page];
        }

        else if (Page == 1 && _gold >= 100000000000)
        {
            s_image.gameObject.SetActive(false);
            image.sprite = CatImage[Page];
            _titleText.text = TitleText[Page];
            _bodyText.text = BodyText[Page];
        }
        else if (Page == 2 && _gold >= 500000000000)
        {
            s_image.gameObject.SetActive(false);
            image.sprite = CatImage[Page];
            _titleText.text = TitleText[Page];
            _bodyText.text = BodyText[Page];
        }
        else if (Page == 3 && _gold >= 1000000000000)
        {
            s_image.gameObject.SetActive(false);
            image.sprite = CatImage[Page];
            _titleText.text = TitleText[Page];
            _bodyText.text = BodyText[Page];
        }
        else if (Page == 4 && _gold >= 5000000000000)
        {
            s_image.gameObject.SetActive(false);
            image.sprite = CatImage[Page];
            _titleText.text = TitleText[Page];
            _bodyText.text = BodyText[Page];
        }
        else if (Page == 5 && _gold >= 10000000000000)
        {
            s_image.gameObject.SetActive(false);
            image.sprite = CatImage[Page];
            _titleText.text = TitleText[Page];
            _bodyText.text = BodyText[Page];
        }
        else
        {
            // In the locked branch the sprite is not replaced; S_Image is shown, the title becomes
            // a placeholder, and the body states the threshold that the matching branch above
            // checks.
            s_image.gameObject.SetActive(true);
            _titleText.text = "未開放のねこ";

            if (Page == 1)
            {
                _bodyText.text = "まだ開放されていないねこです。" + "\n解放条件：1000億円以上";
            }
            else if (Page == 2)
            {
                _bodyText.text = "まだ開放されていないねこです。" + "\n解放条件：5000億円以上";
            }
            else if (Page == 3)
            {
                _bodyText.text = "まだ開放されていないねこです。" + "\n解放条件：1兆円以上";
            }
            else if (Page == 4)
            {
                _bodyText.text = "まだ開放されていないねこです。" + "\n解放条件：5兆円以上";
            }
            else if (Page == 5)
            {
                _bodyText.text = "まだ開放されていないねこです。" + "\n解放条件：10兆円以上";
            }
            else
            {
                // Reached for page indexes above 5, or for page 0 when the score is negative; no
                // unlock condition is stated.
                _bodyText.text = "まだ開放されていないねこです。";
            }

        }
    }

    public void NextPage() {
        Page++;
        // Clamping makes repeated taps on the last page redraw the same page.
        if (Page >= MaxPage) {
            Page = MaxPage;
        }
        _displayRule ();
        _buttonActive ();
    }

    public void AheadPage() {
        Page--;
        // Clamps at 0 so AheadPage never indexes below the arrays.
        if (Page <= 0) {
            Page = 0;
        }
        _displayRule ();
        _buttonActive ();
    }

    private void _buttonActive() {
        // At either end, that end's button is hidden and the other one shown.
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
