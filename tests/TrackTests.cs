/*
 * Runs the train over the track and checks its signals, speed zones, route map, direction and
 * switch triggers, and the Hindi text fix. Drive gives a 100000 score and full throttle, RunLaps
 * counts a lap each time the head's waypoint number i falls back, and RunUntil bounds each wait in
 * frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class TrackTests
{
	static Text Warning { get { return Control.control.SemaforAtt; } }

	[Fact]
	public void Running_the_red_signal_costs_100_after_the_warning()
	{
		// Three rewards give 1500 and the station passed on the way costs 1000, as in
		// StationTests, so the score is 500 at the warning and 400 once the red signal is run.
		Boot("TrainSelect.Reward", "TrainSelect.Reward", "TrainSelect.Reward", "load Game", "slider AccelerationSlider 2.5");
		Assert.True(RunUntil(() => Warning.enabled, 2000));
		Assert.Equal(500, Score);
		Assert.True(RunUntil(() => !Warning.enabled, 500));
		Assert.Equal(400, Score);
		Assert.Equal("semafor  penalty", Text("Penalty"));
	}

	[Fact]
	public void Signal_warning_shows_on_every_other_pass()
	{
		Drive();
		int warnings = 0;
		bool shown = false;
		// Counts the frames where the warning turns on; over two laps that is expected once.
		Assert.True(RunLaps(2, () =>
		{
			if (Warning.enabled && !shown)
				warnings++;
			shown = Warning.enabled;
		}));
		Assert.Equal(1, warnings);
	}

	[Fact]
	public void Speed_zone_shows_a_limit_applies_it_after_the_countdown_and_lifts_it_on_the_second_pass()
	{
		Drive();
		Image sign = Find("LimitSign").GetComponent<Image>();
		Assert.True(RunUntil(() => Control.control.SpeedLimit.enabled, 3000));
		// Single throws unless the text names exactly one of 30, 40 or 50 km/h.
		float limit = new[] { 30f, 40f, 50f }.Single(s => Control.control.SpeedLimit.text == "Speed limit: " + s + "km/h");
		Assert.True(sign.enabled);
		Assert.True(RunUntil(() => !sign.enabled, 500));
		// The cap stays 300 as the sign goes and drops to the shown limit within 300 frames; the
		// next frame then costs 100.
		Assert.Equal(300, Train.Instance.speedmax);
		Assert.True(RunUntil(() => Train.Instance.speedmax == limit, 300));
		int score = Score;
		Do("run 1");
		Assert.Equal(score - 100, Score);
		Assert.Equal("speed limit penalty", Text("Penalty"));

		Assert.True(RunUntil(() => !Control.control.SpeedLimit.enabled, 4000));
		Assert.Equal(300, Train.Instance.speedmax);
		Assert.False(sign.enabled);
	}

	[Fact]
	public void Route_map_names_its_stations_and_places_them_by_distance_hidden_at_stations()
	{
		Boot("load Game", "slider AccelerationSlider 2.5");
		IconStation[] icons = Object.FindObjectsOfType<IconStation>();
		Assert.Equal(16, icons.Length);
		Assert.Equal("Jhilmil", icons[1].text.text);
		Assert.Equal("\u093Fझल\u093Fमल कालोनी", icons[1].hindiText.text);

		Assert.True(RunUntil(() => Control.Stantion, 1000));
		Assert.All(icons, i => Assert.Equal(50, i.transform.localPosition.x));
		Assert.True(RunUntil(() => Head.i == 40 && !Control.Stantion, 1000));
		// With the head at waypoint 40, icons[0] is expected at y (68 - 40) / 50 = 0.56, to four
		// decimals.
		Assert.Equal((68 - 40) / 50f, icons[0].transform.localPosition.y, 4);
		Assert.Equal(0, icons[0].transform.localPosition.x);
		Assert.Equal(50, icons[1].transform.localPosition.x);

		// The Moscow lines' names have no Hindi part.
		Boot();
		PlayerPrefs.SetInt("Line", 1);
		Do("load Game");
		icons = Object.FindObjectsOfType<IconStation>();
		Assert.Equal(21, icons.Length);
		Assert.Equal("Arbatskaya", icons[1].text.text);
		Assert.Equal("", icons[1].hindiText.text);
	}

	[Fact]
	public void Direction_and_switch_triggers_turn_the_map_and_the_switch()
	{
		Drive();
		// The head is expected to run backward by waypoint 65 and forward again by 95, with the
		// switch set to right and logged.
		Assert.True(RunUntil(() => Head.i == 65, 3000));
		Assert.False(Control.forward);
		Assert.True(RunUntil(() => Head.i == 95, 1000));
		Assert.True(Control.forward);
		Assert.True(Global.right);
		Assert.Contains("Лево и едем Вперед", Log.ToString());
	}

	[Fact]
	public void Hindi_short_i_sign_is_moved_before_its_consonant()
	{
		// U+093F follows its consonant in the input and is expected to come out before it, at each
		// place it occurs; a word without it is unchanged.
		Assert.Equal("\u093Fदलशाद", ChangeHindiGlyph.Change("दिलशाद"));
		Assert.Equal("\u093Fझल\u093Fमल कालोनी", ChangeHindiGlyph.Change("झिलमिल कालोनी"));
		Assert.Equal("शाहदरा", ChangeHindiGlyph.Change("शाहदरा"));
	}
}
