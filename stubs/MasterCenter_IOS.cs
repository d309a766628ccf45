// Stand-in for MasterCenter_IOS, the iOS ads and Game Center leaderboard plug-in, which is not rebuilt: it
// shows nothing and reaches no network, and records what it was asked so that the start can print it.
using System.Collections.Generic;

public class MasterCenter_IOS
{
	public static MasterCenter_IOS Instance = new MasterCenter_IOS();

	public int adsAsked;
	public readonly List<int> published = new List<int>();
	public int leaderboardShown;

	public void ShowAd () { adsAsked++; }
	public void Leaderboard_Publish (int score) { published.Add(score); }
	public void Leaderboard_ShowLeaderboard () { leaderboardShown++; }
}
