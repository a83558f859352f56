/*
 * Drives the player's train through Player's commands and checks it against what the game is
 * expected to show and score. Each test starts a new launch with Boot, sends scene, slider and
 * method commands with Do, and steps frames with "run" or RunUntil, at 0.02 s of game time per
 * frame in the stub. The tests read shared static state such as Control.control, Train.Instance
 * and the saved Score, so each begins with Boot and the tests run one at a time.
 */
using UnityEngine;
using Xunit;
using static Player;

public class DriveTests
{
	[Fact]
	public void Throttle_drives_the_train_with_its_wagons_and_the_floor_stops_it()
	{
		Boot("load Game", "slider AccelerationSlider 2.5");
		Assert.Equal(2.5f, Control.control.AccelerationSliderOUT.value);
		Assert.False(Control.Butt_stop);
		Do("run 400");
		Assert.True(Train.Instance.speed > 15);
		// Mathf.Round rounds halves to even, so a speed of 16.5 is expected to read "16 km/h".
		Assert.Equal(Mathf.Round(Train.Instance.speed) + " km/h", Text("Speed"));
		// Each following car is expected to stay about 8 from the one ahead, within 7.5 to 8.5.
		Assert.InRange(Gap("PLAYER", "Wagon"), 7.5f, 8.5f);
		Assert.InRange(Gap("Wagon", "Tail"), 7.5f, 8.5f);

		Do("slider AccelerationSlider -2.5");
		Assert.True(Control.Butt_stop);
		// 1000 frames are 20 s of game time; RunUntil stops early once the text reads 0.
		Assert.True(RunUntil(() => Text("Speed") == "0 km/h", 1000));
	}

	[Fact]
	public void Throttle_and_brake_ramp_by_their_step_and_twice_as_fast_on_the_stop_latch()
	{
		Boot("load Game", "slider AccelerationSlider 0", "run 10");
		Assert.Equal(-2.4f, Control.control.accelerationT, 3);
		Do("slider AccelerationSlider -2.5", "slider BreackSlider 1", "run 10");
		Assert.Equal(-2.5f, Control.control.accelerationT, 3);
		Assert.Equal(0.2f, Control.control.breakeT, 3);
	}

	[Fact]
	public void Wagons_keep_following_over_two_laps()
	{
		Drive();
		Assert.True(RunLaps(2));
		Do("run 100");
		Assert.InRange(Gap("PLAYER", "Wagon"), 7.5f, 8.5f);
		Assert.InRange(Gap("Wagon", "Tail"), 7.5f, 8.5f);
		Assert.DoesNotContain("Exception", Log.ToString());
	}

	[Fact]
	public void Speed_over_the_limit_costs_100_each_time_it_goes_over()
	{
		// One reward on a new launch leaves the score at 500, as ShopTests checks.
		Boot("TrainSelect.Reward", "load Game", "slider AccelerationSlider -1.5", "run 400");
		Train.Instance.speedmax = 5;
		Do("run 100");
		// 100 frames over the limit cost 100 only once, 500 to 400; a new crossing after the limit
		// was raised costs another 100, down to 300.
		Assert.Equal(400, Score);
		Assert.Equal("speed limit penalty", Text("Penalty"));
		Train.Instance.speedmax = 300;
		Do("run 10");
		Train.Instance.speedmax = 5;
		Do("run 10");
		Assert.Equal(300, Score);
	}

	[Fact]
	public void Bot_train_starts_in_the_second_half_of_the_track_and_runs_it()
	{
		Boot("load Game");
		trainCar bot = Find("BotTrain").GetComponent<trainCar>();
		// The -1 leaves out the group's own transform, which GetComponentsInChildren lists first
		// in Unity, so the index is a waypoint number.
		int at = System.Array.FindIndex(Find("WayPointGroup").GetComponentsInChildren<Transform>(), t => Vector3.Distance(t.position, bot.transform.position) < 0.01f) - 1;
		// The bot is expected to start on a waypoint from Scenes.N / 2 to Scenes.N - 1.
		Assert.InRange(at, Scenes.N / 2, Scenes.N - 1);
		Vector3 start = bot.transform.position;
		Do("slider AccelerationSlider 2.5", "run 600");
		// 600 frames are 12 s of game time.
		Assert.True(Vector3.Distance(start, bot.transform.position) > 50);
	}
}
