/*
 * Presses FileTestManager's four GUI labels one per frame, since a press counts only in the next
 * Player.Frame, then checks the log and the score.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FileTestManagerTests : GameTest
{
	[Fact]
	public void PanelShowsFilesAddsScoreAndCallsAds()
	{
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "save.bytes"), "save");
		Add<FileTestManager>("FileTest");
		int score = DataClass.Instance.userData.todayConquestScore;
		foreach (string label in new[] { "Show", "TodayConquestScore + 10", "UnityAd", "AdColony!" })
		{
			Player.Press(label);
			Player.Frame();
		}
		// The listing shows index, name and size: "save" is 4 bytes.
		Assert.Contains("[1] save.bytes     4", log.ToString());
		Assert.Equal(score + 10, DataClass.Instance.userData.todayConquestScore);
		Assert.Contains("UnityAds", log.ToString());
		Assert.Contains("AdColony", log.ToString());
	}
}
