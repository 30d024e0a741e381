// Stand-in for the ad mediation plugin (not the plugin): no ad is shown here.
// showInterstitial prints that an interstitial would show and counts it.
public static class AdMediator
{
	public static int interstitials;

	public static void showInterstitial()
	{
		interstitials++;
		System.Console.WriteLine("AdMediator: an interstitial would show here (" + interstitials + ")");
	}
}
