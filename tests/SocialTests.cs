/*
 * Checks sign-in, achievements, sharing, the leaderboard and the paid ad removal by counting
 * messages in the captured output. Count matches the text literally. Because each Game.Start
 * replaces the output, counts taken after a restart cover only the new run.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SocialTests {
	static int Count (string text) {
		return Regex.Matches(Game.output.ToString(), Regex.Escape(text)).Count;
	}

	/// <summary>Plays 1, 2, 3, 4 and validates: 40 points and a 5.</summary>
	static void ChainOfFour () {
		// Places 1, 2, 3 and 4 at (3,0), (3,1), (2,1) and (1,1), taps them in that order, and
		// repeats the last tap to validate.
		Game.Board("--3--", "34333", "33333", "12333", "-333-");
		Game.Run("send Grid clearChain");
		Game.Tap(3, 0);
		Game.Tap(3, 1);
		Game.Tap(2, 1);
		Game.Tap(1, 1);
		Game.Tap(1, 1);
	}

	[Fact]
	public void SignsInAndUnlocksEachAchievementOnceRemembersThemAndSharesTheScore () {
		Game.ToMenu();
		Assert.True(PlayGameServices.isSignedIn());
		// Silent sign-in is logged as failing before the sign-in that succeeds.
		Assert.True(Game.output.ToString().IndexOf("silent sign-in failed") < Game.output.ToString().IndexOf("signed in as"));
		Game.Run("click LeaderboardButton", "click AchievementsButton", "click MoreGamesButton");
		Assert.Equal(1, Count("leaderboard leaderboard_best_score: no score"));
		Assert.Equal(1, Count("achievements: achievement_score_25, achievement_tile_5, achievement_remove_ads"));
		Assert.Equal(1, Count("PlayHaven: content 'more_games' requested"));
		Assert.Equal(1, Count("Reload"));

		Game.ToGame();
		Assert.True(AdMob.bannerShown);
		ChainOfFour();
		Assert.Equal("40", Game.Find<UILabel>("Score").text);
		Assert.Equal(1, Count("achievement achievement_score_25 unlocked"));
		Assert.Equal(1, Count("achievement achievement_tile_5 unlocked"));
		Assert.Contains("\"achievement_score_25\",\"achievement_tile_5\"", Game.Saved("saves.txt"));

		Game.Board("--3--", "34333", "33333", "12333", "-333-");
		Game.Run("wait 1");
		ChainOfFour();
		// The second 40-point chain brings the score to 80 but does not unlock the score
		// achievement again.
		Assert.Equal(1, Count("achievement achievement_score_25 unlocked"));
		Game.Board("--3--", "33333", "33333", "33333", "-333-");
		Game.Run("wait 2");
		Assert.True(Game.Active("EndPanel"));
		Assert.False(AdMob.bannerShown);
		Game.Run("click ShareButton");
		Assert.Equal(1, Count("com.ari.tool.UnityAndroidTool.share(My hexagon score,  ? , I made 80 points and reached tile 5!)"));
		Game.Run("click LeaderboardButton");

		Game.ToMenu(Game.data);
		Game.ToGame();
		ChainOfFour();
		// After a restart on the same folder, the achievements saved in saves.txt are known, so
		// none is logged as unlocked again.
		Assert.Equal(0, Count("achievement achievement_score_25 unlocked"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void RemoveAdsStaysUnpaidUnlessBillingPaysThenTheBannerIsGoneForGood () {
		Game.ToMenu();
		Game.Run("click RemoveAdsButton");
		// By default billing fails, so nothing is saved and no waiting overlay stays up.
		Assert.Equal(1, Count("purchase error"));
		Assert.False(Game.Active("WaitingForBuying"));
		Assert.DoesNotContain("removeAds", Game.Saved("saves.txt"));

		Game.ToGame();
		Assert.True(AdMob.bannerShown);
		Game.Run("click BackButton", "click ConfirmButton");
		IAP.testPurchaseSucceeds = true;
		Game.Run("click RemoveAdsButton");
		Assert.Contains("removeAds\ttrue", Game.Saved("saves.txt"));
		Assert.Equal(1, Count("achievement achievement_remove_ads unlocked"));
		Game.ToGame();
		Assert.False(AdMob.bannerShown);

		Game.ToMenu(Game.data);
		Game.ToGame();
		Game.Run("wait 1.5");
		Assert.False(AdMob.bannerShown);
		Assert.Equal(0, Count("content 'game_over' requested"));
		Assert.Empty(Player.errors);
	}
}
