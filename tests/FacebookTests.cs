using Xunit;

/// <summary>The Facebook SDK's example menus, scene 8.</summary>
public class FacebookTests : Scenes
{
	[Fact]
	public void RefreshAccessTokenShowsTheResult ()
	{
		Game.Start (8);
		Do ("press Refresh Access Token");
		Assert.Contains ("Status: Error Response: no user is logged in", Log);
	}

	[Fact]
	public void LogAppEventLogsItWithItsDescriptionAndShowsTheAnalyticsLink ()
	{
		Game.Start (8);
		Do ("press Log FB App Event");
		Assert.Contains ("Status: Logged FB.AppEvent", Log);
		Assert.Contains ("Facebook app event fb_mobile_achievement_unlocked, fb_description: Clicked 'Log AppEvent' button", Log);
		Assert.Contains ("Log: You may see results showing up at https://www.facebook.com/analytics/YOUR_FACEBOOK_APP_ID", Log);
	}

	[Fact]
	public void GetAppLinkShowsTheResultAndDeferredLinksWaitForMobile ()
	{
		Game.Start (8);
		Do ("press Fetch Deferred App Link");
		Assert.DoesNotContain ("Status", Log);
		Do ("press Get App Link");
		Assert.Contains ("Status: Success Response: {\"url\":\"\"}", Log);
	}
}
