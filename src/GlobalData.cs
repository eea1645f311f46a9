/*
 * Static state shared across scenes: coins, unlocked characters, best distance, counters, selected
 * character and sound flag.
 */
using UnityEngine;

public static class GlobalData {

	public static int Coin = 100;
	public static int[] OpenCharaters ={1,0,0,0};
	public static bool IsFirstStart = true;
	public static bool MusicOn=true;

	public static float BestDistance;

	public static int ShowVideoCount;

	public static int ShowInterstitialCount;

	public static int CurrentPlayer;
}
