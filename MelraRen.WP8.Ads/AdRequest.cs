using System;
using System.Collections.Generic;

namespace MelraRen.WP8.Ads
{
	/// <summary>
	/// The user's gender: male, female, or unknown.
	/// </summary>
	public enum UserGender {
		/// <summary>
		/// Unknown is listed first, so default(UserGender) and a zeroed field both mean no gender
		/// given.
		/// </summary>
		Unknown,
		Male,
		Female
	}

	/// <summary>
	/// This class represents an AdMob ad request.  AdRequests dictate targeting information,
	/// native extras, and testing behavior.
	/// </summary>
	public class WP8AdRequest {

		/// <summary>
		/// Defaults mirror an empty request: no test ads, no keywords, no birthday, Unknown gender,
		/// no extras.
		/// </summary>
		private bool forceTesting;
		private HashSet<string> keywords;
		private DateTime? birthday;
		private UserGender gender;
		private Dictionary<string, string> extras;


		public WP8AdRequest(){
			forceTesting = false;
			// Both collections start empty rather than null, so callers can add items straight
			// away.
			keywords = new HashSet<string>();
			birthday = null;
			gender = UserGender.Unknown;
			extras = new Dictionary<string, string>();
		}

		/// <summary>
		/// Gets or sets whether to always request test ads.
		/// </summary>
		/// <value><c>true</c> if force testing; otherwise, <c>false</c>.
		/// </value>
		public bool ForceTesting {
			get {
				return forceTesting;
			}
			set {
				forceTesting = value;
			}
		}

		/// <summary>
		/// Gets or sets the keywords.
		/// </summary>
		/// <value>The keywords.</value>
		public HashSet<string> Keywords{
			// Returns the live set, so adding to it changes this request; the setter accepts null.
			get {
				return keywords;
			}
			set {
				keywords = value;
			}
		}

		/// <summary>
		/// Gets or sets the birthday (null if not set).
		/// </summary>
		/// <value>The birthday.</value>
		public DateTime? Birthday {
			get {
				return birthday;
			}
			// Null means no birthday was supplied.
			set {
				birthday = value;
			}
		}

		/// <summary>
		/// Gets or sets the user's gender.
		/// </summary>
		/// <value>The user's gender.</value>
		public UserGender UserGender {
			get {
				return gender;
			}
			set {
				gender = value;
			}
		}

		/// <summary>
		/// Gets or sets the extras.
		/// </summary>
		/// <value>The extras.</value>
		public Dictionary<string, string> Extras{
			// Returns the live dictionary, so added extras change this request; the setter accepts
			// null.
			get {
				return extras;
			}
			set {
				extras = value;
			}
		}

		/// <summary>
		/// The test flag and targeting as the ad service takes them with each load.
		/// </summary>
		internal AdService.Targeting ToTargeting() {
			return new AdService.Targeting { Testing = forceTesting, Keywords = keywords, Birthday = birthday, Gender = gender.ToString(), Extras = extras };
		}
	}
}
