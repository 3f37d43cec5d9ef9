// Stand-in for the ConsoliAds ad service (not here): no ad is shown; each request is printed. Placement 4,
// the rewarded video, reports the video watched through onRewardedVideoAdShownEvent.
using System;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();
	public static event Action onRewardedVideoAdShownEvent;

	public void LogScreen(string screen)
	{
		Console.WriteLine("Ads: screen logged: " + screen);
	}

	public void HideBanner()
	{
		Console.WriteLine("Ads: banner hidden");
	}

	internal static void RewardedVideoShown()
	{
		if (onRewardedVideoAdShownEvent != null) onRewardedVideoAdShownEvent();
	}
}

public static class ConsoliGSSUtills
{
	public static void showAd(int placement)
	{
		Console.WriteLine("Ads: ad shown at placement " + placement);
		if (placement == 4) ConsoliAds.RewardedVideoShown();
	}

	public static void showBanner()
	{
		Console.WriteLine("Ads: banner shown");
	}

	public static void showExitDialog()
	{
		Console.WriteLine("Ads: exit dialog shown");
	}

	public static void SendEmail(string subject)
	{
		Console.WriteLine("Ads: email: " + subject);
	}
}
