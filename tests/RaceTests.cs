/*
 * Checks the race scripts: the countdown that pauses time and then shows the in-game panel, the
 * restart button reloading the level, the live position label built from each car's PosCounter,
 * and the finish line recording the place. Cars are bare objects with counters, advanced by
 * sending OnTriggerEnter to them directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest
{
	[Fact]
	public void CountdownPausesThenStartsTheRace()
	{
		// Puts 12 s on every clock before the countdown exists.
		Engine.Step(12);
		var inGame = new GameObject("In game");
		inGame.active = false;
		var labelObject = new GameObject("Countdown");
		var label = labelObject.AddComponent<UILabel>();
		labelObject.AddComponent<countDown>().inGame = inGame;
		Engine.Step(0.1f);

		// Time.time and deltaTime stand still while timeScale is 0; by real time: "2" at 21.6 s,
		// "1" at 22.6 s, "Go!" with time running at 23.2 s, then the label cleared and the panel
		// shown at 23.7 s.
		Engine.Step(9.5f);
		Assert.Equal((0f, "2"), (Time.timeScale, label.text));
		Engine.Step(1);
		Assert.Equal("1", label.text);
		Engine.Step(0.6f);
		Assert.Equal((1f, "Go!", false), (Time.timeScale, label.text, inGame.active));
		Engine.Step(0.5f);
		Assert.Equal(("", true), (label.text, inGame.active));
	}

	[Fact]
	public void RestartRunsTimeAndBuildsTheLevelAgain()
	{
		var built = new List<int>();
		Application.buildLevel = level =>
		{
			built.Add(level);
			new GameObject("Restart").AddComponent<btnRestart>();
		};
		// Builds once here and once more on the click: [1, 1].
		Application.LoadLevel(1);
		Time.timeScale = 0;

		GameObject.Find("Restart").SendMessage("OnClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { 1, 1 }, built);
	}

	private GameObject player;
	private GameObject[] ai;
	private UILabel positionLabel;

	private void BuildRace()
	{
		player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<PosCounter>();
		ai = Enumerable.Range(1, 5).Select(i => new GameObject("AI" + i)).ToArray();
		foreach (GameObject car in ai) car.AddComponent<PosCounter>();
		var labelObject = new GameObject("Position");
		positionLabel = labelObject.AddComponent<UILabel>();
		var position = labelObject.AddComponent<lblPosition>();
		(position.Player, position.AI1, position.AI2, position.AI3, position.AI4, position.AI5) = (player, ai[0], ai[1], ai[2], ai[3], ai[4]);
	}

	/// <summary>
	/// Every component with OnTriggerEnter sees one trigger per checkpoint; the default tag leaves
	/// CarGameScript ignoring it.
	/// </summary>
	private static void Pass(GameObject car, int checkpoints, string tag = "Untagged")
	{
		var trigger = new GameObject("Trigger") { tag = tag }.AddComponent<Collider>();
		for (int i = 0; i < checkpoints; i++) car.SendMessage("OnTriggerEnter", trigger);
	}

	[Fact]
	public void LivePositionCountsTheCarsAhead()
	{
		BuildRace();
		// Player on 3; only the AIs on 5 and 7 have more, the two on 3 tie, so two are ahead: 3rd.
		int[] passed = { 5, 3, 3, 1, 7 };
		for (int i = 0; i < 5; i++) Pass(ai[i], passed[i]);
		Pass(player, 3);
		Engine.Step(0.1f);
		Assert.Equal("3rd", positionLabel.text);

		// 8 beats every AI, so 1st.
		Pass(player, 5);
		Engine.Step(0.1f);
		Assert.Equal("1st", positionLabel.text);
	}

	[Fact]
	public void FinishRecordsAndShowsThePlacement()
	{
		BuildRace();
		var panel = new GameObject("Finish panel");
		var placement = panel.AddComponent<UILabel>();
		panel.AddComponent<lblPlacement>();
		panel.active = false;
		var game = player.AddComponent<CarGameScript>();
		game.positionLabel = (lblPosition)GameObject.Find("Position").GetComponent(typeof(lblPosition));
		game.finishPanel = panel;
		Pass(ai[2], 2);
		// Player 0 against AI3's 2: this frame shows 2nd.
		Engine.Step(0.1f);

		Pass(player, 1);
		Assert.False(panel.active);
		// The finish trigger also lifts the player's counter to tie AI3, yet FinalPosition is 2,
		// the place from the last frame.
		Pass(player, 1, "Finish");
		Assert.Equal(2, game.FinalPosition);
		// The panel is active now, so lblPlacement starts and writes the recorded place.
		Engine.Step(0.1f);
		Assert.Equal("2nd", placement.text);
	}
}
