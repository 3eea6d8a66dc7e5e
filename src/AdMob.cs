/*
 * Requests a standard banner ad pinned to the bottom of the screen as soon as this component
 * starts, then builds an empty ad request and loads it into the banner.
 */
using UnityEngine;
using GoogleMobileAds.Api;

// 接続確認用のスクリプト
public class AdMob : MonoBehaviour
{
    void Start()
    {
        RequestBanner();
    }

    private void RequestBanner()
    {
        // ユニットIDを作る
        string unitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        // バナ広告の入れ物を作ったらBottomに配置させる
        BannerView bannerView = new BannerView(unitId, AdSize.Banner, AdPosition.Bottom);
        // 広告を読み込ますリクエストを作る
        AdRequest adRequest = new AdRequest.Builder().Build();
        // 広告を描画して表示させる
        bannerView.LoadAd(adRequest);
    }
}
