// Stand-in for the ad network: every ad is ready unless a test says not, and a shown video plays to its
// end at once and is reported as the network's callbacks would.
using System.Collections.Generic;
using SoulEngine;

public class AdsManager : Singleton<AdsManager>
{
    public string jiesuoditu = "jiesuoditu";
    public string mapchangan = "jiesuoditu001";
    public string getSkinAds = "mingripifu";
    public string removeAdsAds = "qugaunggao";
    public string adsIos3 = "adsIos3";
    public bool CanShowGetSkinBtn = true;
    public readonly HashSet<string> NotReady = new HashSet<string>();

    public bool AdsReady(string name) => !NotReady.Contains(name);

    public void ShowAds(string name)
    {
        if (!AdsReady(name)) return;
        Log.Debug("video played: " + name);
        EventControl.Dispatch<string, bool>(this, name, name, true);
        EventControl.Dispatch<string>(this, "AdsDone", name);
    }
}
