/*
 * Ends a round by recording per-level highscores and lifetime totals and paying out credits. It
 * then animates the round, score, kills and credits counting up one after another. ShowRoundStats
 * is the entry point, and ReportStats must run first because it sets the three new-high flags that
 * StatsSeq reads later to reveal the highscore labels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RoundStatsController : MonoBehaviour {

	public Text roundText;
	public Text pointsText;
	public Text killsText;
	public Text creditsText;

	private AudioSource source;
	public AudioClip countSound;

	private bool roundNewHigh;
	private bool scoreNewHigh;
	private bool killsNewHigh;

	[Header("Highscore Graphics")]
	public GameObject roundHighscoreText;
	public GameObject pointsHighscoreText;
	public GameObject killsHighscoreText;

	void Start(){
		source = GetComponent<AudioSource>();
		roundHighscoreText.SetActive(false);
		pointsHighscoreText.SetActive(false);
		killsHighscoreText.SetActive(false);
	}

	void ReportStats(int score, int kills, int points){
		// Highscores are stored per scene build index.
		int level = Application.loadedLevel;

		roundNewHigh = ProgressController.SetHighRound (GlobalVariables.currentRound, level);
		scoreNewHigh = ProgressController.SetHighScore (score, level);
		// A points high is recorded but does not trigger a highscore label.
		ProgressController.SetHighPoints(points, level);
		killsNewHigh = ProgressController.SetHighKills(kills, level);

		//Add progress to global amount
		ProgressController.AddToRounds (GlobalVariables.currentRound);
		ProgressController.AddToScore (score);
		ProgressController.AddToKills (kills);
	}

	public void ShowRoundStats(){

		int kills = StatsController.kills;
		int score = (int)StatsController.score;
		int points = (int)StatsController.points;
		int round = GlobalVariables.currentRound;

		ReportStats(score, kills, points);

		//Calculate the credits to give out (and give them away)
		int credits = (kills * 3) + ((round - 1) * 30);

		//Give away the credits
		UnibillController.CreditBalance(credits);

		// For example, 20 kills on reaching round 5 earns 60 + 120 = 180 credits; these were
		// already granted above, and the animation only displays them.
		StartCoroutine (StatsSeq (round, score, kills, credits));
	}

	private IEnumerator StatsSeq (int round, int score, int kills, int credits)
	{
		creditsText.text = "+ 0";
		yield return new WaitForSeconds (2f);

		yield return StartCoroutine (Counter (null, roundText, null, round));
		roundHighscoreText.SetActive (roundNewHigh);

		yield return StartCoroutine (Counter (null, pointsText, null, score));
		yield return new WaitForSeconds (0.3f);
		pointsHighscoreText.SetActive (scoreNewHigh);


		yield return StartCoroutine (Counter (null, killsText, null, kills));
		yield return new WaitForSeconds (0.3f);
		killsHighscoreText.SetActive (killsNewHigh);

		yield return StartCoroutine (Counter("+ ", creditsText, null, credits));

		if(killsNewHigh || roundNewHigh || scoreNewHigh){
			Celebrate();
		}

		yield return new WaitForSeconds(1f);
		source.Play();
		// After counting up, the credits text is replaced by the full balance rather than the
		// amount earned.
		creditsText.text = UnibillController.GetBalance().ToString();
	}

	void Celebrate(){

	}

	private IEnumerator Counter (string preText, Text countText, string afterText, int countTo)
	{
		if (countTo <= 0) {
			countText.text = preText + countTo.ToString() + afterText;
			yield break;
		}


		// This spreads the count over about one second, although each wait lasts at least one
		// frame.
		float waitTime = 1f/countTo;


		int count = 0;
		// Counting takes at most about 60 steps. Counting to 301 uses steps of 5 and can overshoot
		// to 305, so the exact value is written after the loop.
		int increment = (countTo / 60);

		if (increment < 1) {
			increment = 1;
		}

		while (count < countTo) {
			count += increment;
			countText.text = preText + count.ToString () + afterText;
			source.PlayOneShot (countSound);

			yield return new WaitForSeconds (waitTime);
		}

		countText.text = preText + countTo.ToString () + afterText;
		yield return null;
	}
}
