// Stand-in of the ad service (AdMob's ads on Windows Phone 8), which can't be had here. It serves an ad
// to each load for a given ad unit, fails a load without one, and keeps the targeting that came with
// the load. Tap, Close and LeaveApplication are what a user does on the device: the host calls them.
using System;
using System.Collections.Generic;

namespace AdService {
	public class Targeting {
		public bool Testing;
		public ICollection<string> Keywords;
		public DateTime? Birthday;
		public string Gender;
		public IDictionary<string, string> Extras;
	}

	public class AdView {
		public static AdView OnScreen;
		readonly string adUnitId;
		readonly bool fullScreen;
		public Targeting Targeting;
		public bool IsTestAd;
		public event Action Loaded = delegate {}, Opened = delegate {}, Closing = delegate {}, Closed = delegate {}, LeftApplication = delegate {};
		public event Action<string> FailedToLoad = delegate {};

		public AdView (string adUnitId, bool fullScreen) {
			this.adUnitId = adUnitId;
			this.fullScreen = fullScreen;
		}

		public void Load (Targeting targeting) {
			Targeting = targeting;
			if (string.IsNullOrEmpty(adUnitId)) {
				FailedToLoad("No ad unit was given.");
				return;
			}
			IsTestAd = targeting.Testing;
			Loaded();
		}

		// A full-screen ad opens as soon as it is shown; a banner opens when the user taps it.
		public void Show () {
			OnScreen = this;
			if (fullScreen) Opened();
		}

		public void Hide () {
			if (OnScreen == this) OnScreen = null;
		}

		public void Tap () { Opened(); }
		public void LeaveApplication () { LeftApplication(); }

		public void Close () {
			Closing();
			if (fullScreen) Hide();
			Closed();
		}
	}
}
