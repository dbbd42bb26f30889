// Stand-in for the Google Play Games plug-in (not the service): no sign-in service is reached.
// Sign-in answers at once with success unless a test sets signInFails; while signed in, every score
// and achievement reported is kept here (best score per leaderboard, unlocked achievements) and
// printed; the UI calls print what they would show.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }

		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly HashSet<string> achievements = new HashSet<string>();
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		/// <summary>Makes a new session the Social platform.</summary>
		public static PlayGamesPlatform Activate()
		{
			Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		/// <summary>Stand-in only: a test's own call may make the next sign-ins fail.</summary>
		public bool signInFails
		{
			get { return user.fails; }
			set { user.fails = value; }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				long best;
				if (!scores.TryGetValue(board, out best) || score > best)
					scores[board] = score;
				Console.WriteLine("Play Games: score " + score + " on " + board);
			}
			callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated && progress >= 100.0 && achievements.Add(achievementID))
				Console.WriteLine("Play Games: achievement " + achievementID + " unlocked");
			callback(user.authenticated);
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("Play Games leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("Play Games achievements: " + string.Join(", ", achievements));
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesLocalUser : ILocalUser
	{
		internal bool fails;

		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = !fails;
			callback(authenticated);
		}
	}
}
