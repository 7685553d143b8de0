/*
 * On start, reports the stats scene to analytics once, then fills five text labels with the
 * strings that Stat returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatPage: MonoBehaviour {
	public Text UIBestScore;
	public Text UIGamePlayed;
	public Text UITotalScore;
	public Text UIAvg;
	public Text UITimeSpent;

	void Start() {
		AnalyticsService.Report(AnalyticsService.STAT_SCENE);

		UIBestScore.text = Stat.GetBestScore();
		UIGamePlayed.text = Stat.GetTotalGamePlayed();
		UITotalScore.text = Stat.GetTotalScore();
		UIAvg.text = Stat.GetAVG();
		UITimeSpent.text = Stat.GetTimeSpent();
	}
}
