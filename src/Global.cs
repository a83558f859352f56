/// <summary>
/// State carried from the shop into the game: the selected train and each train's stats.
/// </summary>
public static class Global {

	public class TrainStats
	{
		public float speed;
		public float engine;
		public float breakes;
		public int vagoncount;
	}

	public class ShipStats
	{
		public float boom;
		public float damage;
		public float range;
		public float bullettime;
	}

	public static int TrainSelect;
	// One entry per train in the shop.
	public static TrainStats[] train = { new TrainStats(), new TrainStats(), new TrainStats(), new TrainStats(), new TrainStats() };
	public static ShipStats[] ships = { new ShipStats(), new ShipStats(), new ShipStats(), new ShipStats(), new ShipStats() };
	public static bool reverse;
	public static bool right;
}
