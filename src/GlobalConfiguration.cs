/// <summary>
/// Game-wide settings, copied from the inspector by ObjectsInGame at start-up.
/// </summary>
public static class GlobalConfiguration {

	public static float rouletteTorqueForce;
	public static int foulsLimit;
	public static float gameTimer;
	public static float baseShootTime;
	public static string teamGroupOfferProductId;
	public static int noAdsReward;
	public static int videoScRewardAmount;
	public static int videoHcRewardAmount;
	public static int freeScRewardAmount;
	public static int surpriseHardCoinsReward;
	public static int multiMatchPrice;
	public static int formationVideoPrice;
	public static int formationHcPrice;
	public static int multiMatchReward;
	public static int quickMatchReward;
	public static int tournamentReward;
	public static int penaltiesReward;

	// True once every value above has been set
	public static bool isEnded;
}
