// The ads library's example, against the ad-service stand-in in stubs/AdService; the user's acts are
// made on the stand-in.
using System;
using System.Reflection;
using AdService;
using MelraRen.WP8.Ads;

static class Program {
	static void Main () {
		WP8AdRequest request = new WP8AdRequest { ForceTesting = true, Birthday = new DateTime(1990, 4, 12), UserGender = UserGender.Female };
		request.Keywords.Add("runner");
		request.Keywords.Add("colours");
		request.Extras["color_bg"] = "000000";

		Banner banner = Watch(new Banner(), "banner");
		banner.Create("banner-unit");
		banner.LoadAd(request);
		banner.Show();
		Targeting got = AdView.OnScreen.Targeting;
		Console.WriteLine("the service got: test " + got.Testing + ", keywords " + string.Join(" ", got.Keywords) + ", birthday " + got.Birthday.Value.ToString("yyyy-MM-dd")
			+ ", gender " + got.Gender + ", extras " + string.Join(" ", got.Extras) + "; test ad " + AdView.OnScreen.IsTestAd);
		Console.WriteLine("the user taps the banner, closes the ad, then leaves the app through it");
		AdView.OnScreen.Tap();
		AdView.OnScreen.Close();
		AdView.OnScreen.LeaveApplication();
		banner.Hide();
		Console.WriteLine("banner hidden: on screen " + (AdView.OnScreen != null));
		banner.Destroy();

		Interstitial interstitial = Watch(new Interstitial(), "interstitial");
		interstitial.Create("interstitial-unit");
		interstitial.LoadAd(request);
		Console.WriteLine("IsLoaded " + interstitial.IsLoaded);
		interstitial.Show();
		Console.WriteLine("the user closes the interstitial");
		AdView.OnScreen.Close();
		interstitial.Destroy();

		Interstitial noUnit = Watch(new Interstitial(), "empty ad unit");
		noUnit.Create("");
		noUnit.LoadAd(request);
	}

	// Prints every event of the ad as it comes.
	static T Watch<T> (T ad, string name) {
		// Each event gets a handler that prints its name. One with a plain Action type gets a
		// no-argument handler; every other one is given an Action<string>, and AddEventHandler
		// throws if its type is not that.
		foreach (EventInfo e in typeof(T).GetEvents()) {
			e.AddEventHandler(ad, e.EventHandlerType == typeof(Action) ? (Action)(() => Console.WriteLine(name + ": " + e.Name))
				: (Action<string>)(reason => Console.WriteLine(name + ": " + e.Name + ": " + reason)));
		}
		return ad;
	}
}
