/*
 * Drives into a station and checks the stop, the doors, passengers leaving and the penalties for
 * passing it or opening the doors at speed. StopAtStation creeps in at -1.5 and brakes with the
 * outside sliders once Control.Stantion is set.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Player;

public class StationTests
{
	[Fact]
	public void Station_stop_lets_passengers_off_and_ends_when_the_tail_passes()
	{
		// 1000 from two rewards, less 100 for buyUP 3 and 250 for the wagon row, gives 650 and 8
		// places; the stop itself is expected to leave 650 unchanged.
		Boot("TrainSelect.Reward", "TrainSelect.Reward", "TrainSelect.buyUP 3", "TrainList.OnClick", "load Game");
		StopAtStation();
		Assert.Contains("enter station", Log.ToString());
		Assert.False(Find("MapLine").GetComponent<SpriteRenderer>().enabled);

		Do("Control.OpenDoor", "run 1");
		Assert.True(Control.Butt_door);
		// Opening the doors spawns two leaving passengers and lowers the load below 8 at once.
		Assert.Equal(2, Object.FindObjectsOfType<botout>().Length);
		Assert.True(Train.Instance.CurrCapacity < 8);
		Assert.Equal("Capacity: " + Train.Instance.CurrCapacity + " / 8", Text("Capacity"));
		Assert.True(RunUntil(() => Object.FindObjectsOfType<botout>().Length == 0, 600));

		// The first CloseDoor only clears the door latch; the close_door ad is expected from the
		// second, with both outside sliders at 0.
		Do("Control.CloseDoor");
		Assert.False(Control.Butt_door);
		Assert.DoesNotContain("close_door", Log.ToString());
		Do("Control.CloseDoor", "slider BreackSliderOUT 0", "slider AccelerationSliderOUT 0");
		Assert.Contains("ad placement: close_door", Log.ToString());
		Assert.True(RunUntil(() => !Control.Stantion, 1000));
		// The exit is logged and the map line shown again one frame after Stantion clears.
		Do("run 1");
		Assert.Contains("exit station", Log.ToString());
		Assert.True(Find("MapLine").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(650, Score);
	}

	[Fact]
	public void Passing_a_station_without_opening_the_doors_costs_1000()
	{
		// Three rewards give 1500; running through at full throttle costs 1000.
		Boot("TrainSelect.Reward", "TrainSelect.Reward", "TrainSelect.Reward", "load Game", "slider AccelerationSlider 2.5");
		Assert.True(RunUntil(() => Control.Stantion, 1000));
		Assert.True(RunUntil(() => !Control.Stantion, 200));
		Do("run 1");
		Assert.Equal(500, Score);
		Assert.Equal("skipped station penalty", Text("Penalty"));
	}

	[Fact]
	public void Opening_the_doors_while_moving_at_a_station_costs_500_once()
	{
		Boot("TrainSelect.Reward", "TrainSelect.Reward", "load Game", "slider AccelerationSlider -1.5");
		Assert.True(RunUntil(() => Control.Stantion, 2000));
		// Ten frames with the doors open while moving cost 500 only once, 1000 to 500.
		Do("Control.OpenDoor", "run 10");
		Assert.Equal(500, Score);
		Assert.Equal("open door penalty", Text("Penalty"));
	}

	[Fact]
	public void Camera_button_swaps_the_views_and_cycles_the_station_cameras_and_the_horn_plays()
	{
		Boot("load Game", "Control.CameraButton");
		Assert.True(Find("CabinOut").activeSelf);
		Assert.Null(Find("Cabin"));
		Do("Control.CameraButton");
		Assert.True(Find("Cabin").activeSelf);
		Do("Control.TootButton");
		Assert.Contains("sound: horn", Log.ToString());

		StopAtStation();
		GameObject[] cams = GameObject.FindGameObjectsWithTag("camst");
		// Each press at the station moves the camera on: cams[1], then cams[2], then back to
		// cams[0].
		foreach (int n in new[] { 1, 2, 0 })
		{
			Do("Control.CameraButton", "run 1");
			Assert.Equal(cams[n].transform.position.ToString(), Control.control.cam.transform.position.ToString());
		}
	}
}
