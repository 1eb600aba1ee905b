using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : SingletonMonoBehaviour<UnityAdsManager>
{
	[SerializeField]
	private bool isTestMode;

	public Click click;
	public int AdsAddGold;
	bool _adsFlag;

	[SerializeField]
	private string gameID_iOS = "YOUR_GAME_ID";

	[SerializeField]
	private string gameID_Android = "YOUR_GAME_ID";

	[SerializeField]
	private bool isPause = true;
	
	void Awake ()
	{
		base.Awake ();

		if(Advertisement.isSupported)
		{
			if (Advertisement.isInitialized == false) 
			{
				Advertisement.Initialize (gameID_Android, isTestMode);
			}
		}
	}

	void Start ()
	{
		Debug.Log ("[UnityAds]isInitialized:" + Advertisement.isInitialized);
		Debug.Log ("[UnityAds]isSupported:" + Advertisement.isSupported);
	}

	public bool isInitialized ()
	{
		return Advertisement.isInitialized;
	}

	public void ShowUnityAd(){
		if (Advertisement.isReady ()) {
			Advertisement.Show ();
		}
	}		

	public void ShowRewardedAd(){

		if(_adsFlag){ return ; }

		if (Advertisement.isReady ()) {

			ShowOptions options = new ShowOptions();

			// 完了時のコールバック
			options.resultCallback = HandleShowResult;
			// 広告表示中休止するかどうかでtrue/falseを設定
			options.pause = isPause;
			Advertisement.Show ("rewardedVideoZone", options);
		}

		GameManager.Instance.Pause (false);
	}

	public void ShowRewardedAdForResult(){

		if(_adsFlag){ return ; }

		if (Advertisement.isReady ()) {

			ShowOptions options = new ShowOptions();

			// 完了時のコールバック
			options.resultCallback = HandleShowResultForResult;
			// 広告表示中休止するかどうかでtrue/falseを設定
			options.pause = isPause;
			Advertisement.Show ("rewardedVideoZone", options);
		}
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			_adsIncentive ();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;        
		}
	}

	void HandleShowResultForResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			GameTitleManager.MoveAdsCnt++;
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;        
		}
	}

	void _adsIncentive(){
		#if DEBUG
		Debug.Log ("unity-ads rewarded!");
		#endif
		if (_adsFlag == false && AdsAddGold > 0) {
			click.gold += AdsAddGold;
			_adsFlag = true;
		}
	}
}
