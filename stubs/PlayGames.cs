// Stand-in for the Play Games sign-in and leaderboard service: a sign-in service that is not
// rebuilt. It accepts a sign-in unless the host says otherwise, keeps the reported scores per
// board and prints the boards.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		/// <summary>The answer that the next sign-in gets; set by the host or a test.</summary>
		public static bool signInAccepted = true;
		/// <summary>Reported scores per board.</summary>
		public static Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();
		static PlayGamesPlatform instance = new PlayGamesPlatform();

		internal static void Clear(){
			signInAccepted = true;
			boards.Clear();
		}

		public static void Activate(){
			Social.Active = instance;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback){
			Console.WriteLine("Play Games sign-in: " + (signInAccepted ? "accepted" : "refused"));
			callback(signInAccepted);
		}

		public void ReportScore(long score, string board, Action<bool> callback){
			if(!boards.ContainsKey(board)) boards[board] = new List<long>();
			boards[board].Add(score);
			callback(true);
		}

		public void ShowLeaderboardUI(){
			foreach(var board in boards.Keys.ToList()) ShowLeaderboardUI(board);
			if(boards.Count == 0) Console.WriteLine("leaderboards: no scores");
		}

		public void ShowLeaderboardUI(string board){
			var scores = boards.TryGetValue(board, out var s) ? s.OrderByDescending(x => x) : Enumerable.Empty<long>();
			Console.WriteLine("leaderboard " + board + ": " + string.Join(", ", scores));
		}
	}
}
