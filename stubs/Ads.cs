// Stand-in for the game's ad services (Ads) and the store's rating page (U3dCallAndroid): neither exists here, so each call prints what would show.
using System;

public class Ads
{
	public static Ads ads = new Ads();
	public void showAllAds() => Console.WriteLine("[ads] interstitial ads would show");
	public void displayAdmob() => Console.WriteLine("[ads] AdMob banner would show");
}

public static class U3dCallAndroid
{
	public static void rateGame() => Console.WriteLine("[android] the store's rating page would open");
}
