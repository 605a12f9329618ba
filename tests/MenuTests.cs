/*
 * Checks the menu scripts on small scenes: the loading panel giving way to the playing panel, an
 * ad failure reloading level 0, a price marker hiding once its own car is bought, and the
 * selection highlight following the Selected preference.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void LoadingShowsThePlayingPanelAfterASecond()
	{
		var playing = new GameObject("Panel - Playing") { active = false };
		var loading = new GameObject("Panel - Loading");
		var loader = new GameObject("Loader");
		loader.AddComponent<loadingScript>().playingPanel = playing;
		// The loader starts at 0.1 s scaled time; at 1.0 s the panels are unchanged, at 1.2 s they
		// have swapped.
		Engine.Step(0.1f);
		Engine.Step(0.9f);
		Assert.Equal((false, true), (playing.active, loading.active));
		Engine.Step(0.2f);
		Assert.Equal((true, false), (playing.active, loading.active));

		var built = new List<int>();
		Application.buildLevel = level =>
		{
			built.Add(level);
			var panel = new GameObject("Panel - Playing") { active = false };
			new GameObject("Loader").AddComponent<loadingScript>().playingPanel = panel;
		};
		// Expected to reload level 0 exactly once, through buildLevel.
		loader.SendMessage("OnFailedToReceiveAdInterstitial");
		Assert.Equal(new[] { 0 }, built);
		// The rebuilt loader starts afresh; 1.1 s later its playing panel is active.
		Engine.Step(0.1f);
		Engine.Step(1.1f);
		Assert.NotNull(GameObject.Find("Panel - Playing"));
	}

	[Fact]
	public void BoughtMarkerHidesOnlyForItsOwnCar()
	{
		var marker = new GameObject("Car 3 price");
		var money = marker.AddComponent<pctMoney>();
		(money.CarNumber, money.ThisObject) = (3, marker);
		Engine.Step(0.1f);
		// Another car's key leaves this marker shown.
		PlayerPrefs.SetInt("Bought2", 1);
		Engine.Step(0.1f);
		Assert.True(marker.active);
		PlayerPrefs.SetInt("Bought3", 1);
		Engine.Step(0.1f);
		Assert.False(marker.active);
	}

	[Fact]
	public void SelectHighlightMovesToTheSelectedSlot()
	{
		var highlight = new GameObject("Select");
		highlight.AddComponent<pctSelect>();
		PlayerPrefs.SetInt("Selected", 2);
		Engine.Step(0.1f);
		Assert.Equal(new Vector3(-130, -160, 0), highlight.transform.localPosition);
		PlayerPrefs.SetInt("Selected", 6);
		Engine.Step(0.1f);
		Assert.Equal(new Vector3(245, -390, 0), highlight.transform.localPosition);
		// Seven is past the six slots, so the highlight keeps slot 6's place.
		PlayerPrefs.SetInt("Selected", 7);
		Engine.Step(0.1f);
		Assert.Equal(new Vector3(245, -390, 0), highlight.transform.localPosition);
	}
}
