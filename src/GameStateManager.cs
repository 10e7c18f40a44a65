/*
 * Holds the player's coins and level and pays rewards into them: a gameplay video adds
 * gameplayVideoCoins, 50 by default, a doubled reward adds levelReward again, and a skip raises
 * the level by one.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour
{
	public static GameStateManager instance = null;

	public int coins;
	public int level = 1;

	[Header("Rewards")]
	[Space(2)]
	public int gameplayVideoCoins = 50;
	public int levelReward = 100;

	public void Awake()
	{
		// Each Awake overwrites the shared instance with this one.
		instance = this;
	}

	//Coins for a gameplay rewarded video
	public void GetRewardedForGameplayCoins()
	{
		coins += gameplayVideoCoins;
		print("Rewarded " + gameplayVideoCoins + " coins, coins: " + coins);
	}

	public void SkipTheLevel()
	{
		level++;
		print("Level skipped, level: " + level);
	}

	//The level's reward is paid once more
	public void DoubleTheReward()
	{
		coins += levelReward;
		print("Reward doubled, " + levelReward + " more coins, coins: " + coins);
	}

	public void RewardedVideoFailed()
	{
		print("The video was skipped or failed, nothing is given");
	}
}
