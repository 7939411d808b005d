// Stand-ins for Unity's Social API and iAd banner (not the sign-in, leaderboard or ad services):
// the local user signs in without a network, ReportScore keeps each leaderboard's best score for
// the run, and a new banner counts as loaded on the next frame; the host's Tap is a player's tap.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();
		static readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			best[board] = best.TryGetValue(board, out long kept) ? Math.Max(kept, score) : score;
			Console.WriteLine("[social] " + board + ": reported " + score + ", best " + best[board]);
			callback(true);
		}
	}

	public class LocalUser {
		public void Authenticate(Action<bool> callback) {
			Console.WriteLine("[social] signed in");
			callback(true);
		}
	}

	public class ADBannerView {
		public enum Type { Banner }
		public enum Layout { Top }

		public static event Action onBannerWasClicked, onBannerWasLoaded;
		static ADBannerView latest;
		bool shown;

		public ADBannerView(Type type, Layout layout) {
			latest = this;
			Engine.nextFrame += () => { if (onBannerWasLoaded != null) onBannerWasLoaded(); };
		}

		public bool visible {
			get { return shown; }
			set {
				shown = value;
				Console.WriteLine("[ad] banner " + (value ? "shown" : "hidden"));
			}
		}

		public static void Tap() {
			if (latest != null && latest.shown && onBannerWasClicked != null) onBannerWasClicked();
			else Console.WriteLine("no banner is shown");
		}
	}
}
