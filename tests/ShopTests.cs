/*
 * Walks the train shop in the menu: upgrades, train purchase, wagon rows and the tutorial, and
 * checks that the choices reach the game. Each test earns its score with TrainSelect.Reward, 500
 * after one on a new launch, and reads prices and levels from the shop's texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class ShopTests
{
	[Fact]
	public void Shop_browses_and_upgrades_trains_and_carries_the_choice_into_the_game()
	{
		Boot("TrainSelect.Reward");
		Assert.Equal("500", Text("Score"));
		// The first buyUP 0 costs 100, 500 to 400, and moves its level slider to 1.
		Do("TrainSelect.buyUP 0");
		Assert.Equal("400", Text("Score"));
		Assert.Equal(1, Find("SpeedSlider").GetComponent<Slider>().value);
		Assert.Contains("event Upgrade: 0", Log.ToString());

		Do("TrainSelect.Next");
		Assert.Equal("Sky Train", Text("TrainName"));
		Assert.Equal("3000", Text("TrainCost"));
		Assert.NotNull(Find("Buy"));
		Assert.Null(Find("Play"));
		Do("TrainSelect.Prev");
		Assert.Equal("Standart Train", Text("TrainName"));
		Assert.NotNull(Find("Play"));

		Do("load Game");
		// After that one upgrade, enginepower is expected at 0.1 + 1/80 = 0.1125.
		Assert.Equal(0.1f + 1 / 80f, Control.control.enginepower, 5);
	}

	[Fact]
	public void Upgrades_rise_in_price_and_a_train_is_owned_once_paid_for()
	{
		// Two buyUP 1 take 226 in all, 500 to 274, and the next is priced 173.
		Boot("TrainSelect.Reward", "TrainSelect.buyUP 1", "TrainSelect.buyUP 1");
		Assert.Equal("173", Text("EnginePrice"));
		Assert.Equal("274", Text("Score"));

		// At 274 the 3000 train isn't bought; after six more rewards the purchase brings the score
		// back to 274, so the rewards made exactly its price.
		Do("TrainSelect.Next", "TrainSelect.BuyShip");
		Assert.Equal("274", Text("Score"));
		Assert.Null(Find("Play"));
		for (int i = 0; i < 6; i++)
			Do("TrainSelect.Reward");
		Do("TrainSelect.BuyShip");
		Assert.Equal("274", Text("Score"));
		Assert.NotNull(Find("Play"));
		Assert.Equal(1, PlayerPrefs.GetInt("store1"));
		Assert.Contains("ad placement: buyitem", Log.ToString());
	}

	[Fact]
	public void Wagon_levels_bought_in_the_shop_are_the_capacity_in_the_game()
	{
		// Two rewards give 1000; buyUP 3 costs 100 and the row from 5 to 8 places 250, leaving
		// 650, with the next row at 500.
		Boot("TrainSelect.Reward", "TrainSelect.Reward", "TrainSelect.buyUP 3");
		Assert.Equal("5", Text("Col"));
		Assert.Equal("250", Text("Cost"));
		Do("TrainList.OnClick");
		Assert.Equal("8", Text("Col"));
		Assert.Equal("500", Text("Cost"));
		Assert.Equal("650", Text("Score"));

		Do("load Game");
		Assert.Equal("Capacity: 8 / 8", Text("Capacity"));
	}

	[Fact]
	public void Wagon_row_is_not_bought_without_the_score_and_stops_at_level_5()
	{
		// 500 less 100 for the upgrade and 250 for the first row leaves 150, too little for the
		// next row at 500, so the second click buys nothing.
		Boot("TrainSelect.Reward", "TrainSelect.buyUP 3", "TrainList.OnClick", "TrainList.OnClick");
		Assert.Equal("8", Text("Col"));
		Assert.Equal("150", Text("Score"));
		for (int i = 0; i < 8; i++)
			Do("TrainSelect.Reward");
		for (int i = 0; i < 4; i++)
			Do("TrainList.OnClick");
		Assert.Equal("20", Text("Col"));
		Assert.Null(Find("BuyWagon"));
	}

	[Fact]
	public void Tutorial_is_shown_on_the_first_launch_only()
	{
		Boot();
		Assert.NotNull(Find("Tutorial"));
		Do("load Menu");
		Assert.Null(Find("Tutorial"));
	}
}
