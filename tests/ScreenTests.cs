/*
 * Checks the game's screens and texts after commands: the score readout and its carry into the
 * menu, the zero floor and the money screen, the capacity floor, pause with resume, replay and
 * quit, the outside-view copies, the fading hint, the screen fader, world setup and the ad test
 * screen. Positions are compared through Vector3.ToString, which keeps two decimals, so smaller
 * differences don't count.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Player;

public class ScreenTests
{
	[Fact]
	public void Score_is_saved_and_carried_into_the_shop()
	{
		// One reward gives 500, so -200 shows 300, with the change shown on its own as -200.
		Boot("TrainSelect.Reward", "load Game", "Control.AddScore -200");
		Assert.Equal("Score: 300", Text("Score"));
		Assert.Equal("-200", Text("ScoreAdd"));
		Do("load Menu");
		Assert.Equal("300", Text("Score"));
	}

	[Fact]
	public void Penalties_floor_the_score_at_zero_and_the_fourth_time_below_opens_the_money_screen()
	{
		// 50 less 100 floors at 0 instead of -50; that first drop counts as one, two more -1 make
		// three with no money screen yet, and the next is the fourth.
		Boot("load Game", "Control.AddScore 50", "Control.AddScore -100");
		Assert.Equal(0, Score);
		Do("Control.AddScore -1", "Control.AddScore -1");
		Assert.Null(Find("MoneyEarnScreen"));
		Do("Control.AddScore -1");
		Assert.NotNull(Find("MoneyEarnScreen"));
		// The money screen comes up without the pause screen and stops game time: at timeScale 0
		// the stub's deltaTime is 0.
		Assert.Null(Find("PauseScreen"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Capacity_never_falls_below_zero()
	{
		Boot("load Game", "Control.ChangeCapacity -3");
		// -3 on an empty train leaves 0 / 0, while the change text still reports the full -3.
		Assert.Equal("Capacity: 0 / 0", Text("Capacity"));
		Assert.Equal(" out-3", Text("CapacityChange"));
	}

	[Fact]
	public void Pause_stops_the_train_and_resume_replay_and_quit_work()
	{
		Boot("load Game", "slider AccelerationSlider 2.5", "run 300", "Control.PauseCall");
		Assert.Contains("ad placement: pause", Log.ToString());
		Assert.NotNull(Find("PauseScreen"));
		Assert.False(Train.Instance.GetComponent<AudioSource>().enabled);
		Vector3 at = Head.transform.position;
		Do("run 50");
		// 50 paused frames must not move the head, to two decimals.
		Assert.Equal(at.ToString(), Head.transform.position.ToString());

		Do("Control.Resume", "run 50");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(at.ToString(), Head.transform.position.ToString());
		Do("Control.ReplayButton");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(Scenes.Track(1).ToString(), Head.transform.position.ToString());
		Do("Control.QuitButton");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void Texts_are_mirrored_onto_the_outside_view_and_an_unchanged_hint_fades()
	{
		Boot("load Game", "Control.CameraButton", "run 1");
		Assert.Equal(Text("Score"), Text("ScoreOut"));
		Assert.False(Find("SemaforAttOut").GetComponent<Text>().enabled);
		// 274 frames are 5.48 s; the hint is expected at half alpha then, to one decimal, and
		// empty 30 frames (0.6 s) later.
		Do("run 274");
		Assert.Equal(0.5f, Find("Hint").GetComponent<Text>().color.a, 1);
		Do("run 30");
		Assert.Equal("", Text("Hint"));
	}

	[Fact]
	public void Screen_fader_fades_out_hides_at_zero_and_latches_its_end_states()
	{
		Boot("load Game");
		Renderer overlay = Find("Fader").GetComponent<Renderer>();
		ScreenFader fader = overlay.GetComponent<ScreenFader>();
		// After 24 frames (0.48 s) the overlay is about half faded; by 54 frames it and its text
		// are hidden and the state stays OutEnd.
		Do("run 24");
		Assert.Equal(0.5f, overlay.material.color.a, 1);
		Do("run 30");
		Assert.False(overlay.enabled);
		Assert.False(Find("FaderText").GetComponent<Renderer>().enabled);
		Assert.Equal(ScreenFader.FadeState.OutEnd, fader.fadeState);

		fader.fadeState = ScreenFader.FadeState.In;
		Do("run 60");
		Assert.True(overlay.enabled);
		Assert.Equal(ScreenFader.FadeState.InEnd, fader.fadeState);
		Assert.Equal(1, fader.fadeBalance);
	}

	[Fact]
	public void World_prefabs_spawn_once_the_screen_stays_awake_and_far_scenery_is_hidden()
	{
		Boot("load Game");
		Assert.NotNull(Find("Sky"));
		// The World object no longer has its WorldInit once the prefabs are spawned.
		Assert.Null(Find("World").GetComponent<WorldInit>());
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.NotNull(Find("ON"));
		Renderer tree = Find("Tree").GetComponent<Renderer>();
		Assert.False(tree.enabled);
		tree.transform.position = Head.transform.position;
		Do("run 1");
		Assert.True(tree.enabled);
	}

	[Fact]
	public void Test_screen_reports_the_ads_and_reads_the_balance_sheet_from_file()
	{
		// The sheets stub reads sheets/ under the working directory, so the test works in a fresh
		// temporary one and restores and deletes it in finally.
		string dir = Directory.CreateTempSubdirectory().FullName, home = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(dir);
		try
		{
			// An empty balance book is still reported, but characters.csv is missing, so ReadSheet
			// gives null.
			Directory.CreateDirectory("sheets/balance");
			Boot("load Ads");
			Assert.Null(Find("LoadingPanel"));
			Assert.Contains("Не загружены данные", Text("CharText"));
			Assert.Contains("Данных в файле нет", Text("CharText"));

			// The quoted "Bo, Jr" keeps its comma inside one cell, and 75.5 parses with the
			// invariant culture.
			File.WriteAllText("sheets/balance/characters.csv", "name,age,health\nAnn,30,75.5\n\"Bo, Jr\",7,100\n");
			// The extra frame is needed because the stub answers its listeners on the next frame,
			// not at once.
			Do("TestAds.Restart", "load Ads", "run 1");
			Assert.Contains("Загружены данные из <b>файла</b>\n0 - Ann (30) <color=red>75.5</color>\n1 - Bo, Jr (7)", Text("CharText"));
			Do("TestAds.Reward");
			Assert.Equal("Reward\n", Text("CharText"));
		}
		finally
		{
			Directory.SetCurrentDirectory(home);
			Directory.Delete(dir, true);
		}
	}
}
