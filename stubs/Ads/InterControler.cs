// Stand-in for the interstitial ad service: there is no ad network here, so it writes that an ad was asked for.
using UnityEngine;

public static class InterControler
{
    public static void ShowInt()
    {
        Debug.Log("Interstitial ad asked for");
    }
}
