using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public class MainController : MonoBehaviour {
	
	private int maxScores = 10;

	/// <summary>
	/// The highscore list as lines "yyyy-MM-dd HH:mm\tname\tscore\n", best first.
	/// </summary>
	public string GetScoresText () {
		return PlayerPrefs.GetString("Scores", string.Empty);
	}

	/// <summary>
	/// Puts the entry with today's date into the list, keeping the best ten.
	/// </summary>
	public void StartInsertScore (string playerName, int score) {
		List<string> lines = GetScoresText().Split(new char[]{"\n"[0]}, StringSplitOptions.RemoveEmptyEntries).ToList();
		lines.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + "\t" + playerName + "\t" + score);
		string theText = string.Empty;
		foreach (string line in lines.OrderByDescending(l => int.Parse(l.Split(new char[]{"\t"[0]})[2])).Take(maxScores)) {
			theText += line + "\n";
		}
		PlayerPrefs.SetString("Scores", theText);
	}

	// Hands the score to the hosting page's Kongregate API.
	public void SubmitKongregateHighscore (int score) {
		Application.ExternalCall("kongregate.stats.submit", "HighScore", score);
	}
}
