// The gold store, the free gift, the characters and the photo, as a player meets them.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests move through the store, the gift, the characters and the photo by clicking named objects
/// with Play.Do. They check the gold, purchase and character state in LocalDataManager, and check
/// the requests sent to Android as recorded in AndroidJava.Calls. A payment stays unpaid unless a
/// test itself sends OnPaymentResult back to the callback object the request named. GameOver brings
/// the game-over screen in by declining the revive, for the tests that start there.
/// </summary>
public class StoreAndGiftTests
{
	private static void GameOver()
	{
		Play.Start();
		Play.StartGuidedRun();
		Play.DeclineRevive(0);
		// The game-over screen needs about a second after the revive is declined to come in.
		Play.Do("wait 1.2");
	}

	[Fact]
	public void TheGoldStoreAsksForEachProductUnpaidAndBackReturns()
	{
		Play.Start();
		// BtnBuyGold1 is clicked while the store is still opening, and that click sends no payment
		// request.
		Play.Do("click GoldBar", "click BtnBuyGold1");
		Assert.True(Play.Active("GoldStoreUI"));
		Assert.False(Play.Active("Boat"));
		Assert.DoesNotContain(AndroidJava.Calls, c => c.Method == "requestPayment");
		Play.Do("wait 1");
		foreach (int i in new[] { 1, 2, 3, 4 }) {
			Play.Do("click BtnBuyGold" + i);
			// Once the store is up, each product requests payment with its own id, the button's
			// number appended.
			Assert.Contains(AndroidJava.Calls, c => c.Method == "requestPayment" && (string)c.Args[0] == "tothelandiap" + i);
		}
		// Requests alone give no gold and do not mark a purchase.
		Assert.Equal(0f, Play.Gold);
		Assert.False(LocalDataManager.Instance.IsPurchased);

		// Going back shows the Boat again, which was hidden while the store was open.
		Play.Do("click BtnGoBack", "wait 0.5");
		Assert.False(Play.Active("GoldStoreUI"));
		Assert.True(Play.Active("MainUI"));
		Assert.True(Play.Active("Boat"));
	}

	[Fact]
	public void APaidProductAddsItsGoldAndMarksTheBuyer()
	{
		Play.Start();
		Play.Do("click GoldBar", "wait 1");
		Play.Do("click BtnBuyGold2");
		// The paid answer, as the Android side gives it: the result goes to the callback object the
		// request named.
		object[] request = AndroidJava.Calls.Last(c => c.Method == "requestPayment").Args;
		// The answer is the product id followed by ",Success", sent by SendMessage.
		GameObject.Find((string)request[1]).SendMessage("OnPaymentResult", request[0] + ",Success");
		Play.Do("wait 0.1");
		// Product 2 pays 1000 gold, starting here from 0.
		Assert.Equal(1000f, Play.Gold);
		Assert.True(LocalDataManager.Instance.IsPurchased);
		// The store's own gold bar shows the new total, not just the menu's.
		Assert.Equal("1000", GameObject.Find("GoldStoreUI").GetComponentInChildren<GoldBar>().textGold.text);
	}

	[Fact]
	public void TheFreeGiftAddsGoldOnceTappedOrNot_AndTheButtonCountsDownToTheNext()
	{
		GameOver();
		Play.Do("click gift", "wait 0.5");
		Assert.True(Play.Active("FreeGiftUI"));
		Assert.Equal(0f, Play.Gold);
		// a tap while the box opens fast-forwards it
		Play.Do("tap", "wait 0.5");
		float gold = Play.Gold;
		// One gift gives between 10 and 49 gold.
		Assert.InRange(gold, 10f, 49f);
		Text added = GameObject.Find("TextAddGold").GetComponent<Text>();
		Assert.Equal("+" + gold, added.text);
		Play.Do("wait 2");
		// The extra two seconds add nothing more and close the gift screen by themselves.
		Assert.Equal(gold, Play.Gold);
		Assert.False(Play.Active("FreeGiftUI"));
		Assert.True(Play.Active("GameOverUI"));
		// Taking the gift sets the wait for the next one to about 300.
		Assert.InRange(LocalDataManager.Instance.GetFreeGiftTime(), 299L, 300L);
		Play.Do("wait 1.2");
		// The gift button shows that wait counting down, reading 00:05:00 or a few seconds under.
		Assert.Matches("^00:0(5:00|4:5[0-9])$", GameObject.Find("GameOverUI").transform.Find("gift/h").GetComponent<Text>().text);
		Play.Do("click gift", "wait 0.1");
		// While the gift is not yet due, its button opens nothing.
		Assert.False(Play.Active("FreeGiftUI"));

		// the next gift, due at once here, opened without a tap
		LocalDataManager.Instance.SetFreeGiftTime(0);
		Play.Do("wait 0.1", "click gift", "wait 3");
		Assert.True(Play.Active("GameOverUI"));
		// The second amount is read back from the same text, which now shows the second gift.
		Assert.Equal(gold + float.Parse(added.text.Substring(1)), Play.Gold);
	}

	[Fact]
	public void ACharacterIsRefusedWithoutGoldThenBoughtChosenAndWorn()
	{
		Play.Start();
		// The item is clicked with no gold, and the character stays locked.
		Play.Do("click BtnCharacterBuy", "wait 0.1", "click CharacterItem(Clone) 3");
		Assert.True(Play.Active("CharactorUI"));
		// five rows of items 100 high, with the four gaps of 30 between them
		Assert.Equal(620f, ((RectTransform)GameObject.Find("CharactorUI").transform.Find("Content")).sizeDelta.y);
		Assert.False(LocalDataManager.Instance.IsCharacterUnlock(2));
		Assert.Equal(0, LocalDataManager.Instance.GetSelectedCharacterId());

		// With 45 gold the click buys character 2 and leaves 15, so it costs 30.
		LocalDataManager.Instance.SetGoldCount(45);
		Play.Do("click CharacterItem(Clone) 3", "wait 0.1");
		Assert.True(LocalDataManager.Instance.IsCharacterUnlock(2));
		Assert.Equal(2, LocalDataManager.Instance.GetSelectedCharacterId());
		Assert.Equal(15f, Play.Gold);
		Assert.Equal("Character02", Play.PlayerObject.GetComponentInChildren<SpriteRenderer>().sprite.name);
		// Owning the new character reports a progress of 2 * 100 / 3, which is 66 in integer
		// division.
		Assert.Contains(UnityEngine.SocialPlatforms.SocialStandIn.ReportedProgress, p => p.percent == 2 * 100 / 3);

		// Character 0 is already owned, so choosing it costs nothing and only changes the
		// selection.
		Play.Do("click CharacterItem(Clone) 1", "wait 0.1");
		Assert.Equal(0, LocalDataManager.Instance.GetSelectedCharacterId());
		Assert.Equal(15f, Play.Gold);
		Play.Do("click backBtn", "wait 0.1");
		Assert.False(Play.Active("CharactorUI"));
		Assert.True(Play.Active("MainUI"));
	}

	[Fact]
	public void TheGameOverCharacterButtonPlaysOnlyWhenANewCharacterIsAffordable()
	{
		GameOver();
		Animator button = GameObject.Find("b_character").GetComponent<Animator>();
		Play.Do("wait 0.5");
		// With too little gold the button's animation stays at its start.
		Assert.True(button.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.05f);
		// Gold is set to just the cheapest price of a character not yet owned.
		LocalDataManager.Instance.SetGoldCount(LocalDataManager.Instance.GetNewCharacterMinGold());
		Play.Do("wait 0.5");
		Assert.True(button.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.3f);
		Play.Do("click b_character", "wait 0.1");
		Assert.True(Play.Active("CharactorUI"));
	}

	[Fact]
	public void ThePhotoShowsTheScreenshotSharesItAndClosesToTheGameOverScreen()
	{
		GameOver();
		Play.Do("click Screenshot");
		Assert.True(Play.Active("LayerPhoto"));
		// no share button until the photo has come in
		Assert.False(Play.Active("BtnCommonShare"));
		Play.Do("wait 1.5");
		string file = UnitySingleton<PhotoManager>.Instance.currentScreenshotFile;
		Assert.True(System.IO.File.Exists(file));
		Assert.Same(UnitySingleton<PhotoManager>.Instance.screenshotTexture, GameObject.Find("ImgShot").GetComponent<Image>().sprite.texture);
		Play.Do("click BtnCommonShare");
		// The share request carries the saved screenshot's path as its second argument.
		Assert.Contains(AndroidJava.Calls, c => c.Method == "share" && (string)c.Args[1] == file);
		Play.Do("click BtnClose", "wait 0.1");
		Assert.False(Play.Active("LayerPhoto"));
		Assert.True(Play.Active("GameOverUI"));
	}
}
