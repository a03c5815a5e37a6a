using System;
using AdService;

namespace MelraRen.WP8.Ads {
	/// <summary>
	/// This class represents an interstitial ad. IsLoaded turns true once LoadAd has brought an ad,
	/// and false again on Destroy.
	/// </summary>
	public class Interstitial {
		/// <summary>
		/// Empty delegates keep every event non-null, so raising one never needs a null check.
		/// </summary>
		public event Action AdLoaded = delegate {};
		public event Action<string> AdFailedToLoad = delegate {};
		public event Action AdOpened = delegate {};
		public event Action AdClosing = delegate {};
		public event Action AdClosed = delegate {};
		public event Action AdLeftApplication = delegate {};

		/// <summary>
		/// Starts false and changes only through code in this class; IsLoaded exposes it without a
		/// setter.
		/// </summary>
		private bool _isLoaded;
		private AdView view;

		public Interstitial(){
			_isLoaded = false;
		}

		/// <summary>
		/// Is the interstitial loaded.
		/// </summary>
		public bool IsLoaded {
			get { return _isLoaded; }
		}

		/// <summary>
		/// Creates a Interstital ad.
		/// </summary>
		/// <param name='adUnitId'>
		/// AdMob Ad Unit Id.
		/// </param>
		public void Create(string adUnitId) {
			view = new AdView(adUnitId, true);
			view.Loaded += () => { _isLoaded = true; AdLoaded(); };
			view.FailedToLoad += reason => AdFailedToLoad(reason);
			view.Opened += () => AdOpened();
			view.Closing += () => AdClosing();
			view.Closed += () => AdClosed();
			view.LeftApplication += () => AdLeftApplication();
        }

		/// <summary>
		/// Loads an ad into a hidden ad view
		/// </summary>
		/// <param name="request">An AdRequest with targeting information.</param>
		public void LoadAd(WP8AdRequest request) {
			view.Load(request.ToTargeting());
        }

		/// <summary>
		/// Show this interstitial
		/// </summary>
		public void Show() {
			view.Show();
        }

		/// <summary>
		/// Destroy the interstitial ad
		/// </summary>
		public void Destroy() {
			view.Hide();
			view = null;
			_isLoaded = false;
        }
	}
}
