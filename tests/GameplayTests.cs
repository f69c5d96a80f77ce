/*
 * Plays whole games through the command player and checks the rules as they appear on screen: the
 * first-run tutorial, dealing, chains, cancelling, jumps, the end of a game and the back button.
 * Boards are written as five rows joined by '|', with '-' for a cell that holds no tile, and the
 * Board helper splits them for Game.Board. After setting a board, the tests send clearChain to the
 * Grid before tapping, then read tile states, labels, active objects and saved files.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameplayTests {
	/// <summary>
	/// Puts a 1 at (3,0) beside a 2 at (3,1), and a second 2 at (1,4) away from them; every other
	/// tile is a 3.
	/// </summary>
	const string oneBesideTwo = "--3--|33332|33333|12333|-333-";
	const string noOne = "--3--|33333|33333|33333|-333-";

	static void Board (string rows) {
		Game.Board(rows.Split('|'));
	}

	[Fact]
	public void TutorialShowsOnFirstPlayThenStartsTheGameAndReopensWithBackAndCredits () {
		Game.ToMenu();
		Game.Run("click PlayButton");
		Assert.True(Game.Active("HelpPanel"));
		Assert.False(Game.Active("InGamePanel"));
		// The first Play opens the tutorial instead of a board and writes FirstPlayDone, which
		// Game.ToGame reads to skip the tutorial on later runs.
		Assert.True(File.Exists(Path.Combine(Game.data, "FirstPlayDone")));
		Assert.True(Game.Active("Page1") && Game.Active("Dot1"));
		Assert.False(Game.Active("TutoBackButton"));

		Game.Run("drag 600 640 100 640");
		Assert.True(Game.Active("Page2") && Game.Active("Dot2"));
		Assert.False(Game.Active("Page1") || Game.Active("Dot1"));
		Assert.Contains("Sound: SwipeSound", Game.Show());
		Game.Run("drag 100 640 600 640", "drag 100 640 600 640");
		Assert.True(Game.Active("Page4") && Game.Active("Dot4"));
		Assert.False(Game.Active("PageCredit"));

		Game.Run("click TutoPlayButton", "wait 1");
		Assert.True(Game.Active("InGamePanel"));
		Assert.False(Game.Active("HelpPanel"));
		Assert.NotNull(Game.Tile(2, 2));

		// After a restart on the same data folder, the help has a credit page and a back button,
		// and the play page is gone.
		Game.ToMenu(Game.data);
		Game.Run("click HelpButton", "drag 100 640 600 640");
		Assert.True(Game.Active("TutoBackButton"));
		Assert.True(Game.Active("PageCredit"));
		Assert.False(Game.Active("PagePlay"));
		Game.Run("click TutoBackButton");
		Assert.True(Game.Active("MainMenuPanel"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ABoardIsDealtAndAChainIsBuiltValidatedScoredAndRefilled () {
		Game.ToMenu();
		NextaGrid grid = Game.ToGame();
		int[] counts = new int[4];
		int links = 0;
		foreach (Nextagon tile in grid.AllNextagons) {
			if (tile == null) {
				continue;
			}
			Assert.InRange(tile.Number, 1, 3);
			counts[tile.Number]++;
			// In a new deal, every 1 is available to start a chain, and every 2 or 3 is idle.
			Assert.Equal(tile.Number == 1 ? eNextagonState.available : eNextagonState.idle, tile.State);
			foreach (Nextagon neighbour in grid.findNeighbourgs(tile)) {
				if (tile.Number == 1 && neighbour != null && neighbour.Number == 2) {
					links++;
				}
			}
		}
		Assert.Equal(19, counts[1] + counts[2] + counts[3]);
		Assert.True(counts[1] <= 8 && counts[2] <= 7 && counts[3] <= 7);
		// There are 19 tiles in all, with at most 8 ones and at most 7 each of twos and threes,
		// and at least five places where a 1 touches a 2.
		Assert.True(links >= 5);

		Board(oneBesideTwo);
		Game.Run("send Grid clearChain");
		Game.Tap(3, 0);
		Assert.Equal(eNextagonState.selected, Game.Tile(3, 0).State);
		Assert.Equal(eNextagonState.available, Game.Tile(3, 1).State);
		Assert.Equal(eNextagonState.idle, Game.Tile(1, 4).State);
		Assert.DoesNotContain("BestSprite", Game.Show("InGamePanel"));

		Nextagon end = Game.Tile(3, 1);
		Game.Tap(3, 1);
		Game.Tap(3, 1);
		// Tapping the chain's last tile again validates it. The score fits the sum times the
		// length: (1+2)×2 = 6 here, and later (1+2+3)×3 = 18. The last tile stays in place as the
		// next number, 3.
		Assert.Equal("6", Game.Find<UILabel>("Score").text);
		Assert.Contains("InGamePanel/BestSprite", Game.Show("InGamePanel"));
		Assert.Equal(3, end.Number);
		Assert.Same(end, Game.Tile(3, 1));
		Assert.Equal(3, Game.Tile(3, 0).Number);
		foreach (Vector2 cell in new[] { new Vector2(1, 0), new Vector2(2, 0), new Vector2(3, 0) }) {
			Assert.NotNull(Game.Tile((int)cell.x, (int)cell.y));
		}
		Assert.Contains("bestScore\t6", Game.Saved("saves.txt"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void CancelDropsALoneTileCutsTheLastOneAndClearsTheChainWhenHeld () {
		Game.ToMenu();
		NextaGrid grid = Game.ToGame();
		Board(oneBesideTwo);
		Game.Run("send Grid clearChain", "click CancelButton");
		// Before any tile is selected, the cancel button is hidden, so the click finds nothing and
		// is only logged.
		Assert.Contains("CancelButton: no such active object", Game.output.ToString());

		Game.Tap(3, 0);
		Game.Tap(3, 0);
		// Tapping the only selected tile again drops it instead of validating a one-tile chain.
		Assert.Equal(0, grid.ChainSize);
		Assert.Equal(eNextagonState.available, Game.Tile(3, 0).State);

		Game.ChainOfThree();
		Assert.Equal(3, grid.ChainSize);
		Game.Run("click CancelButton", "wait 1.5");
		Assert.Equal(2, grid.ChainSize);
		Assert.Equal(eNextagonState.available, Game.Tile(2, 1).State);

		Game.Run("press CancelButton");
		Assert.Equal(1, grid.ChainSize);
		Game.Run("wait 1.1", "release CancelButton");
		// Pressing cuts one tile at once. If the press is held past a second, the release clears
		// the rest and the start tile goes back to idle.
		Assert.Equal(0, grid.ChainSize);
		Assert.Equal(eNextagonState.idle, Game.Tile(3, 1).State);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ANewHighestNumberEarnsAJumpThatReachesAnyTileAndIsRefundedWhenCut () {
		Game.ToMenu();
		NextaGrid grid = Game.ToGame();
		Board(oneBesideTwo);
		Game.Run("send Grid clearChain");
		Game.ChainOfThree();
		Game.Tap(2, 1);
		Assert.Equal("18", Game.Find<UILabel>("Score").text);
		// A 4 is a new highest number, so one jump is earned.
		Assert.Equal("1", Game.Find<UILabel>("JumpCount").text);

		Board("--3--|33332|33333|13333|-333-");
		Game.Run("wait 1.1");
		Assert.Contains("InGamePanel/JumpAdded: +1", Game.Show("InGamePanel"));
		Game.Run("click JumpButton");
		Assert.Equal(0, grid.ChainSize);
		Assert.False(Game.Active("JumpOn"));

		Game.Tap(3, 0);
		Assert.Equal(eNextagonState.idle, Game.Tile(1, 4).State);
		Game.Run("click JumpButton");
		Assert.True(Game.Active("JumpOn"));
		// With a jump on, the far 2 at (1,4) becomes available, while the neighbouring 3 at (1,3)
		// stays idle.
		Assert.Equal(eNextagonState.available, Game.Tile(1, 4).State);
		Assert.Equal(eNextagonState.idle, Game.Tile(1, 3).State);

		Game.Tap(1, 4);
		Assert.Equal(2, grid.ChainSize);
		Assert.Equal("0", Game.Find<UILabel>("JumpCount").text);
		Assert.False(Game.Active("JumpOn"));

		Game.Run("click CancelButton");
		Assert.Equal(1, grid.ChainSize);
		// Cutting the tile reached by the jump gives the jump back.
		Assert.Equal("1", Game.Find<UILabel>("JumpCount").text);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void WithNoOneBesideATwoTheGameEndsSavesTheBestAndOffersReplayAndMenu () {
		Game.ToMenu();
		Game.ToGame();
		Board(oneBesideTwo);
		Game.Run("send Grid clearChain");
		Game.Tap(3, 0);
		Game.Tap(3, 1);
		Game.Tap(3, 1);
		Board(noOne);
		Game.Run("wait 1.25");
		// 1.25 s after validating, the end has been found and the screen image saved; the end
		// panel shows 0.5 s later.
		Assert.Equal(eNextagonState.recent, Game.Tile(2, 2).State);
		Assert.True(File.Exists(Path.Combine(Game.data, "EndGame.png")));
		Game.Run("wait 0.5");
		Assert.True(Game.Active("EndPanel"));
		Assert.False(Game.Active("InGamePanel"));
		Assert.Equal("6", Game.Find<UILabel>("EndScore").text);
		Assert.Equal("6", Game.Find<UILabel>("EndBest").text);
		Assert.Contains("BestScore\t6", Game.Saved("Scoring"));
		string log = Game.output.ToString();
		Assert.Contains("score 6 submitted to leaderboard_best_score", log);
		Assert.Contains("PlayHaven: content 'game_over' requested", log);

		Game.Run("click ReplayButton", "wait 1");
		Assert.True(Game.Active("InGamePanel"));
		Assert.Equal("0", Game.Find<UILabel>("Score").text);
		Board(noOne);
		Game.Run("send Grid clearChain", "wait 1");
		// The replayed game ends at 0 and leaves the best score of 6 in place.
		Assert.Equal("6", Game.Find<UILabel>("EndBest").text);
		Game.Run("click MenuButton");
		Assert.True(Game.Active("MainMenuPanel"));
		Assert.Equal("6", Game.Find<UILabel>("BestScore").text);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void BackAsksFirstThenReturnsToTheMenuWhereEscapeQuits () {
		Game.ToMenu();
		Game.ToGame();
		Game.Run("click BackButton");
		Assert.True(Game.Active("PopupContainer"));
		Game.Run("click CloseButton");
		Assert.False(Game.Active("PopupContainer"));
		Assert.True(Game.Active("InGamePanel"));

		// Escape in a game opens the same confirmation as Back instead of quitting; only on the
		// menu does it quit.
		Game.Run("key Escape");
		Assert.True(Game.Active("PopupContainer"));
		Assert.False(Player.quit);
		Game.Run("click ConfirmButton");
		Assert.False(Game.Active("PopupContainer"));
		Assert.False(Game.Active("InGamePanel"));
		Assert.True(Game.Active("MainMenuPanel"));

		Game.Run("key Escape");
		Assert.True(Player.quit);
		Assert.Empty(Player.errors);
	}
}
