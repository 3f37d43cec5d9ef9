// Stand-in for the Google Play games wrapper (sign-in service, not here): signs in locally; achievements,
// scores and the screens asked for are printed and kept.
using System;
using System.Collections.Generic;

public static class GooglePlayCenterWrapper
{
	public static string leaderboard_no_of_customers_served = "leaderboard_no_of_customers_served";
	public static string achievement_newChef = "achievement_newChef";
	public static string achievement_trainedChef = "achievement_trainedChef";
	public static string achievement_masterChef = "achievement_masterChef";
	public static string achievement_youre_perfect = "achievement_youre_perfect";
	public static string achievement_beginner = "achievement_beginner";
	public static string achievement_experience = "achievement_experience";
	public static string achievement_professional = "achievement_professional";
	public static string achievement_firstLevel = "achievement_firstLevel";
	public static string achievement_50Customers = "achievement_50Customers";
	public static string achievement_100Customers = "achievement_100Customers";
	public static string achievement_150Customers = "achievement_150Customers";
	public static string achievement_200Customers = "achievement_200Customers";
	public static string achievement_300Customers = "achievement_300Customers";

	public static bool signedIn;
	public static readonly List<string> achievements = new List<string>();
	public static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void beginSignIn()
	{
		signedIn = true;
		Console.WriteLine("Google Play: signed in");
	}

	public static void unlockAchievement(string achievement)
	{
		achievements.Add(achievement);
		Console.WriteLine("Google Play: achievement unlocked: " + achievement);
	}

	public static void SubmitScore(string leaderboard, int score)
	{
		scores[leaderboard] = score;
		Console.WriteLine("Google Play: score " + score + " submitted to " + leaderboard);
	}

	public static void showAcievements()
	{
		Console.WriteLine("Google Play: achievements shown");
	}

	public static void showLeaderboard(string leaderboard)
	{
		Console.WriteLine("Google Play: leaderboard shown: " + leaderboard);
	}
}
