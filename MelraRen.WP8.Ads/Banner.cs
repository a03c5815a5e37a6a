using System;
using AdService;

namespace MelraRen.WP8.Ads {
	/// <summary>
	/// This class represents a view that displays AdMob banner ads.
	/// </summary>
	public class Banner {
		/// <summary>
		/// Each event starts with an empty delegate, so raising it needs no null check even when
		/// nothing is subscribed.
		/// </summary>
		public event Action AdLoaded = delegate {};
		/// <summary>
		/// The string argument carries the failure reason, so handlers must accept it.
		/// </summary>
		public event Action<string> AdFailedToLoad = delegate {};
		public event Action AdOpened = delegate {};
		public event Action AdClosing = delegate {};
		public event Action AdClosed = delegate {};
		public event Action AdLeftApplication = delegate {};

		private AdView view;

		/// <summary>
		/// Creates a banner view.
		/// </summary>
		/// <param name='adUnitId'>
		/// AdMob Ad Unit Id.
		/// </param>
		public void Create(string adUnitId) {
			view = new AdView(adUnitId, false);
			view.Loaded += () => AdLoaded();
			view.FailedToLoad += reason => AdFailedToLoad(reason);
			view.Opened += () => AdOpened();
			view.Closing += () => AdClosing();
			view.Closed += () => AdClosed();
			view.LeftApplication += () => AdLeftApplication();
        }

		/// <summary>
		/// Loads an ad into a hidden banner view.
		/// </summary>
		/// <param name="request">An AdRequest with targeting information.</param>
		public void LoadAd(WP8AdRequest request) {
			view.Load(request.ToTargeting());
        }

		/// <summary>
		/// Show the banner view.
		/// </summary>
		public void Show() {
			view.Show();
        }

		/// <summary>
		/// Hide the banner view.
		/// </summary>
		public void Hide() {
			view.Hide();
        }

		/// <summary>
		/// Destroy the banner view.
		/// </summary>
		public void Destroy() {
			view.Hide();
			view = null;
        }
	}
}
