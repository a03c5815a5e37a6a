/*
 * Checks the ad wrappers against the test ad service: a Banner or Interstitial is created with an
 * ad unit and loaded with a WP8AdRequest. Where the test shows the ad, it then acts on
 * AdView.OnScreen, the view on screen, as a user would. The events raised go into a list so their
 * order can be compared.
 */
using System;
using System.Collections.Generic;
using AdService;
using MelraRen.WP8.Ads;
using Xunit;

public class AdsTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts with an empty list.
	/// </summary>
	readonly List<string> events = new();

	[Fact]
	public void RequestReachesTheServiceWithEachLoad () {
		WP8AdRequest request = new WP8AdRequest { ForceTesting = true, Birthday = new DateTime(2000, 1, 2), UserGender = UserGender.Male };
		request.Keywords.Add("game");
		request.Extras["x"] = "y";
		Banner banner = new Banner();
		banner.Create("unit");
		banner.LoadAd(request);
		banner.Show();
		Targeting got = AdView.OnScreen.Targeting;
		// The Male enum arrives as the string "Male", and ForceTesting marks both the targeting
		// and the view as a test ad.
		Assert.True(got.Testing && AdView.OnScreen.IsTestAd && got.Gender == "Male" && got.Extras["x"] == "y");
		Assert.Equal(new[] { "game" }, got.Keywords);
		Assert.Equal(new DateTime(2000, 1, 2), got.Birthday);
	}

	[Fact]
	public void BannerLoadsShowsHidesAndPassesOnTheUsersActs () {
		Banner banner = new Banner();
		banner.AdLoaded += () => events.Add("loaded");
		banner.AdOpened += () => events.Add("opened");
		banner.AdClosing += () => events.Add("closing");
		banner.AdClosed += () => events.Add("closed");
		banner.AdLeftApplication += () => events.Add("left");
		banner.Create("unit");
		banner.LoadAd(new WP8AdRequest());
		banner.Show();
		// A tap raises opened, a close raises closing then closed, and leaving raises left, in the
		// order the assert below expects.
		AdView.OnScreen.Tap();
		AdView.OnScreen.Close();
		AdView.OnScreen.LeaveApplication();
		Assert.Equal(new[] { "loaded", "opened", "closing", "closed", "left" }, events);
		banner.Hide();
		Assert.Null(AdView.OnScreen);
		banner.Show();
		banner.Destroy();
		Assert.Null(AdView.OnScreen);
	}

	[Fact]
	public void InterstitialIsLoadedOpensOnShowAndClosesWhenDismissed () {
		Interstitial interstitial = new Interstitial();
		interstitial.AdOpened += () => events.Add("opened");
		interstitial.AdClosing += () => events.Add("closing");
		interstitial.AdClosed += () => events.Add("closed");
		interstitial.Create("unit");
		interstitial.LoadAd(new WP8AdRequest());
		Assert.True(interstitial.IsLoaded);
		interstitial.Show();
		AdView.OnScreen.Close();
		Assert.Equal(new[] { "opened", "closing", "closed" }, events);
		Assert.Null(AdView.OnScreen);
		interstitial.Destroy();
		Assert.False(interstitial.IsLoaded);
	}

	[Fact]
	public void LoadWithoutAnAdUnitFailsWithTheReason () {
		Interstitial interstitial = new Interstitial();
		interstitial.AdLoaded += () => events.Add("loaded");
		interstitial.AdFailedToLoad += reason => events.Add(reason);
		// A null ad unit makes loading fail with a reason text, and AdLoaded never fires.
		interstitial.Create(null);
		interstitial.LoadAd(new WP8AdRequest());
		Assert.Equal(new[] { "No ad unit was given." }, events);
		Assert.False(interstitial.IsLoaded);
	}
}
