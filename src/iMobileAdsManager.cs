/*
 * Registers and starts five ad spots with the i-mobile plugin in Awake: top and bottom 320x50
 * banners, an interstitial, a four-icon strip and a wall. The banners and icon strip are shown at
 * once, their returned view ids are kept in fields, and each is then hidden straight away. The
 * public toggle methods change visibility through those saved ids, so they only work after Awake
 * has run; before that the ids are still zero. The interstitial and wall are only registered and
 * started here, and are displayed later on demand.
 */
using UnityEngine;

public class iMobileAdsManager : MonoBehaviour {

	// 接続情報（遷移後画面パラメータ）を定義
	private const string IMOBILE_BANNER_T_PID = "YOUR_PUBLISHER_ID";
	private const string IMOBILE_BANNER_T_MID = "YOUR_MEDIA_ID";
	private const string IMOBILE_BANNER_T_SID = "YOUR_TOP_BANNER_SPOT_ID";
	
	private const string IMOBILE_BANNER_B_PID = "YOUR_PUBLISHER_ID";
	private const string IMOBILE_BANNER_B_MID = "YOUR_MEDIA_ID";
	private const string IMOBILE_BANNER_B_SID = "YOUR_BOTTOM_BANNER_SPOT_ID";

	private const string IMOBILE_INTERSTITIAL_PID = "YOUR_PUBLISHER_ID";
	private const string IMOBILE_INTERSTITIAL_MID = "YOUR_MEDIA_ID";
	private const string IMOBILE_INTERSTITIAL_SID = "YOUR_INTERSTITIAL_SPOT_ID";

	private const string IMOBILE_ICON_PID = "YOUR_PUBLISHER_ID";
	private const string IMOBILE_ICON_MID = "YOUR_MEDIA_ID";
	private const string IMOBILE_ICON_SID = "YOUR_ICON_SPOT_ID";

	private const string IMOBILE_WALL_PID = "YOUR_PUBLISHER_ID";
	private const string IMOBILE_WALL_MID = "YOUR_MEDIA_ID";
	private const string IMOBILE_WALL_SID = "YOUR_WALL_SPOT_ID";

	int adTopBannerViewId;
	int adBottomBannerViewId;
	int adIconViewId;

	// Use this for initialization
	void Awake () {

		//バナー（上部）初期化
		IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_T_PID, IMOBILE_BANNER_T_MID, IMOBILE_BANNER_T_SID);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_T_SID);
		// The view id returned here is the only handle the visibility toggles use for this banner.
		adTopBannerViewId = IMobileSdkAdsUnityPlugin.show(
			IMOBILE_BANNER_T_SID,
			IMobileSdkAdsUnityPlugin.AdType.Banner320_50,
			IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
			IMobileSdkAdsUnityPlugin.AdValignPosition.Top,
			true);
		// The banner is created hidden and stays hidden until SomeActionForTopBanner(true) is
		// called.
		SomeActionForTopBanner(false);

		//バナー（下部）初期化
		IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_B_PID, IMOBILE_BANNER_B_MID, IMOBILE_BANNER_B_SID);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_B_SID);
		adBottomBannerViewId = IMobileSdkAdsUnityPlugin.show(
			IMOBILE_BANNER_B_SID,
			IMobileSdkAdsUnityPlugin.AdType.Banner320_50,
			IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
			IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom,
			true);
		SomeActionForButtomBanner(false);

		//インタースティシャル
		IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_INTERSTITIAL_PID, IMOBILE_INTERSTITIAL_MID, IMOBILE_INTERSTITIAL_SID);
		// The plugin receives the GameObject's name as it is now, so a later rename is not picked
		// up.
		IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_INTERSTITIAL_SID);

		//アイコン
		IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_ICON_PID, IMOBILE_ICON_MID, IMOBILE_ICON_SID);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_ICON_SID);
		IMobileIconParams iconParams = new IMobileIconParams();
		// Asks for four icons in the strip.
		iconParams.iconNumber = 4;
		adIconViewId = IMobileSdkAdsUnityPlugin.show(
			IMOBILE_ICON_SID,
			IMobileSdkAdsUnityPlugin.AdType.Icon,
			IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
			IMobileSdkAdsUnityPlugin.AdValignPosition.Top,
			iconParams
			);
		SomeActionForIcon(false);

		//ウォールタイプ
		IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_WALL_PID, IMOBILE_WALL_MID, IMOBILE_WALL_SID);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_WALL_SID);

	}

	// 広告の表示、非表示を切り替えたい時にでもどうぞ
	public void SomeActionForTopBanner(bool action) {
		// If Awake has not run yet, adTopBannerViewId is still zero.
		IMobileSdkAdsUnityPlugin.setVisibility(adTopBannerViewId, action);
	}
	
	// 広告の表示、非表示を切り替えたい時にでもどうぞ
	public void SomeActionForButtomBanner(bool action) {
		IMobileSdkAdsUnityPlugin.setVisibility(adBottomBannerViewId, action);
	}

	// 広告の表示、非表示を切り替えたい時にでもどうぞ
	public void SomeActionForIcon(bool action) {
		IMobileSdkAdsUnityPlugin.setVisibility(adIconViewId, action);
	}

	/// <summary>
	/// Full-screen spots are shown by spot id alone; no view id is kept, and the return value is
	/// ignored.
	/// </summary>
	public void ShowAdsForInterstitial() {
		IMobileSdkAdsUnityPlugin.show(
			IMOBILE_INTERSTITIAL_SID
			);
	}

	public void ShowAdsForWall() {
		IMobileSdkAdsUnityPlugin.show(
			IMOBILE_WALL_SID
			);
	}

}
