// Stand-in for Adman, the ad network: shows no ad; one is ready when rewardedAdReady is set.
using UnityEngine;

public class Adman : MonoBehaviour {

	public static Adman instance;

	public bool rewardedAdReady = false;

	void Awake () {
		instance = this;
	}

	public bool CheckRewardedAdIsReady () {
		return rewardedAdReady;
	}
}
