/*
 * Game economy numbers: video reward, character prices, random gift gold.
 */
using UnityEngine;

public static class AppConfig
{
	public const float WatchADGold = 20f;

	// 19 characters, priced as the character list shows them (10 more each); 0 is unlocked from the
	// first start.
	public static int CharactorPrice (int characterIndex)
	{
		return (characterIndex + 1) * 10;
	}

	public static float RandomGiftGold ()
	{
		return Random.Range (10, 50);
	}
}
