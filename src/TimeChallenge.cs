using UnityEngine;

public class TimeChallenge : MonoBehaviour
{
	public static TimeChallenge instance = null;

	//The seconds left in the challenge
	public float secondsLeft = 60f;

	[Header("Rewards")]
	[Space(2)]
	public float adSeconds = 30f;

	public void Awake()
	{
		instance = this;
	}

	//More time after a watched rewarded video
	public void AfterShowingAd_Challenge()
	{
		secondsLeft += adSeconds;
		print("Challenge time: " + secondsLeft + " seconds");
	}
}
