/*
 * Runs a hexagonal number-chain puzzle on a rows-by-columns array of Nextagon tiles: the player
 * picks a 1, then an adjacent 2, 3 and so on, and validating the chain removes every tile in it
 * but the last, which gains one. Nextagon.OnSelectHex calls addToChain, revealNextAvailableHex and
 * selectInChain. validateChain compacts each column and refills removed tiles with weighted random
 * numbers via fallDown. clearChain then checks for a remaining 1-2 pair and ends the game when
 * none is left. nextNumberNeeded, chain and jumpCounter are shared by all of these, and a jump
 * lets one pick ignore adjacency.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class NextaGrid : MonoBehaviour
{
	#region Inspector Parameters

	/// <summary>
	/// Grid size read in Awake to build allNextagons; existsAtPos trims corners, so a 5 by 5 grid
	/// holds 19 tiles.
	/// </summary>
	[SerializeField]
	private int rows = 5;
	[SerializeField]
	private int columns = 5;

	/// <summary>
	/// Pixel spacing used by posToViewPos: columns sit hexaSize * 0.75 apart and rows hexaSize -
	/// hexaOffset apart.
	/// </summary>
	[SerializeField]
	private int hexaSize = 158;
	[SerializeField]
	private int hexaOffset = 20;
	/// <summary>
	/// Shortest chain selectInChain will validate; with 2, tapping the last of at least two
	/// selected tiles validates.
	/// </summary>
	[SerializeField]
	private int minValidChain = 2;

	[SerializeField]
	private PlayerDataManager playerDataManager;
	
	[SerializeField]
	private ObjectActivation	inGameActivator;
	[SerializeField]
	private ObjectActivation	endGameActivator;
	[SerializeField]
	private ObjectActivation	helpActivator;

	[SerializeField]
	private Transform NextagonContainer;
	[SerializeField]
	private Nextagon nextagonPrefab = null;

	private Nextagon[,] allNextagons;
	/// <summary>
	/// Holds the scene's tiles for Awake, which assigns them in row order to existing cells, so it
	/// needs at least one entry per existing cell; afterwards it collects the tiles removed by
	/// validateChain.
	/// </summary>
	[SerializeField]
	private List<Nextagon> freeNextagons = new List<Nextagon>();

	/// <summary>
	/// Selected tiles in pick order; the tile at index k carries number k + 1. Null until the first
	/// clearChain.
	/// </summary>
	private List<Nextagon> chain = null;
	/// <summary>
	/// Number the next pick must carry, kept equal to chain.Count + 1.
	/// </summary>
	private int nextNumberNeeded = 1;

	/// <summary>
	/// Highest number reached this game; randomizeNumber draws values below it and showBestNumber
	/// highlights tiles holding it.
	/// </summary>
	private int maxNumberCreated = 3;

	// definition of probability distribution and max number
	[SerializeField]
	private	int	oneOdds	= 4;
	[SerializeField]
	private	int	twoOdds	= 4;
	[SerializeField]
	private	int	otherOdds	= 2;
	[SerializeField]
	private	int	oddBonus	= 25;
	/// <summary>
	/// Weights for numbers 3 and up in randomizeNumber; entry k weights number k + 3, and it needs
	/// at least maxNumberCreated - 3 entries.
	/// </summary>
	[SerializeField]
	private int[] odds;

	/// <summary>
	/// How many 1s, 2s and 3s randomStartingNumber may hand out per deal; the default sum of 22
	/// covers the 19 cells of a 5 by 5 grid.
	/// </summary>
	[SerializeField]
	private int start1Counter = 8;
	[SerializeField]
	private int start2Counter = 7;
	[SerializeField]
	private int start3Counter = 7;
	private int start1Current;
	private int start2Current;
	private int start3Current;
	
	// jump methods
	private bool	jumpEnabled;
	/// <summary>
	/// Jumps left; each lets one pick ignore adjacency.
	/// </summary>
	private int	jumpCounter;
	/// <summary>
	/// Chain indices where a jump was spent, so jumpCancel can refund jumps for tiles cut from the
	/// chain.
	/// </summary>
	private List<int>	jumpIndexList;
	[SerializeField]
	private UILabel	jumpLabel;
	[SerializeField]
	private TweenPosition	jumpFeedbackTween;
	[SerializeField]
	private TweenColor	jumpFeedbackTweenColor;
	[SerializeField]
	private TweenColor	cancelFeedbackTweenColor;
	[SerializeField]
	private GameObject	jumpAddedTweenObject;
	[SerializeField]
	private GameObject	jumpTrigger;
	
	// for score system
	private	int	score;
	private	int	scoreMax;
	[SerializeField]
	private	UISprite	inGameBestSprite;
	[SerializeField]
	private	UILabel	scoreLabel;
	[SerializeField]
	private	UILabel	scoreLabelEnd;
	[SerializeField]
	private ScoringRequest mainMenuMaxScore = null;
	[SerializeField]
	private ScoringRequest endMenuMaxScore = null;
	

	// Sons
	[SerializeField]
	private	SoundLaunch m_hexFallSound;
	[SerializeField]
	private	SoundListLaunch m_hexSelectSound;
	[SerializeField]
	private	SoundListLaunch m_hexValidateSound;
	[SerializeField]
	private	SoundLaunch m_jumpUseSound;
	[SerializeField]
	private	SoundLaunch m_jumpCreateSound;
	[SerializeField]
	private	SoundLaunch m_gameLostSound;
	[SerializeField]
	private	SoundLaunch	m_newHighscoreSound;


	#endregion

	/// <summary>
	/// Rect for the tuning window drawn by DoMyWindow; Start shrinks its height to 130.
	/// </summary>
	public Rect windowRect = new Rect(20, 120, 200, 500);

#region accessors

	public Nextagon[,] AllNextagons
	{
		get { return allNextagons; }
		set { allNextagons = value; }
	}
	public int MinValidChain
	{
		get { return minValidChain; }
	}
	public int ChainSize
	{
		// -1 before the first clearChain creates the list.
		get {
			if(chain != null)
				return chain.Count;
			else
				return -1;
		}
	}
	#endregion

	#region Mono
	/// <summary>
	/// Binds each tile from freeNextagons to its cell, names it by row and column and gives it this
	/// grid, which its position setters need.
	/// </summary>
	void Awake()
	{
		jumpEnabled = false;
		jumpCounter = 0;
		jumpFeedbackTween.collider.enabled = false;
		jumpIndexList = new List<int>();
		allNextagons = new Nextagon[rows, columns];

		int count = 0;
		for(int i = 0; i < rows; i++)
		{
			for(int j = 0; j < columns; j++)
			{
					if(existsAtPos(i, j))
					{
						Nextagon hex = freeNextagons[count];
						hex.name = "hexagon_" + i.ToString("0") + "_" + j.ToString("0");
						hex.Grid = this;
						allNextagons[i,j] = hex;

						count++;
					}
			}
		}

		// Reused afterwards as the pool of removed tiles.
		freeNextagons = new List<Nextagon>();
		}

	void Start() {

		windowRect = new Rect(20,120,200,130);

		// Display Ad
		SocialManager.Instance.Invoke("DisplayAds", 1);
		}


#endregion
#region init Grid

	/// <summary>
	/// Deals a new game. Without the saved FirstPlayDone key it shows help and returns. Otherwise
	/// it resets score and jumps and redeals the board until canMakeChains finds at least five
	/// adjacent 1-2 pairs; jumpCounter is zeroed first so the adjacency count, not the jump
	/// product, is used.
	/// </summary>
	public void initGrid()
	{
		Debug.Log("initGrid");

		// do case done ingame == false --> done
		if( !ES2.Exists("FirstPlayDone") )
		{
			Debug.Log("done ingame !");
			helpActivator.activate(true);
			inGameActivator.activate(false);
			return;
		}
		
		score = 0;
		scoreMax = mainMenuMaxScore.GetScore();
		inGameBestSprite.enabled = false;

		scoreLabel.text = score.ToString("0");

		jumpFeedback(false);
		cancelFeedback(false);
		jumpCounter = 0;
		do
		{
			// Tiles start ten rows above their cell and slide in with a delay growing 0.03 s per
			// tile, so the 19th tile of a 5 by 5 board starts at 0.2 + 18 * 0.03 = 0.74 s.
			float delay = 0.2f;
			resetRandomStartCounters();
			for(int i = rows - 1; i >= 0; i--)
			{
				for(int j = 0; j < columns; j++)
				{
					Nextagon hex = allNextagons[i,j];
					if(hex != null)
					{
						hex.reset();
						hex.GridPosition = new Vector2(i-10, j);
						hex.moveToPosition(new Vector2(i,j), delay);
						hex.Number = randomStartingNumber();
						delay += 0.03f;
					}
				}
			}
		}
		while(canMakeChains() < 5);
		// Creates the empty chain and reveals the 1s.
		clearChain();

		jumpFeedbackTween.collider.enabled = false;
		jumpLabel.text = jumpCounter.ToString("0");
		jumpTrigger.GetComponent<ObjectActivation>().activateFalse();
		jumpTrigger.GetComponentInChildren<WidgetColorSwitcher>().Reset();
	}
#endregion

#region gameFlow

	/// <summary>
	/// Plays the loss sound and stores a new best when score beats the value read at deal time. It
	/// then saves a screenshot and shows the end screen 0.3 s later.
	/// </summary>
	void looseGame()
	{
		m_gameLostSound.playAsFx();
		if (score>scoreMax) 
		{
			m_newHighscoreSound.Invoke("playAsFx", 1);
			mainMenuMaxScore.SetScore(score);
			endMenuMaxScore.RefreshScore();
		}

		scoreLabelEnd.text = scoreLabel.text;

		Application.CaptureScreenshot("EndGame.png");

		Invoke("toEndScreen", 0.3f);
	}

	void toEndScreen()
	{
		SocialManager.Instance.PushScore(score, maxNumberCreated);
		SocialManager.Instance.DisplayAds();
		endGameActivator.activateTrue();
		inGameActivator.activateFalse();
	}

#endregion

	void OnGUI()
	{
	}

	/// <summary>
	/// Tuning window for the random odds; int.TryParse writes 0 into a field whose text does not
	/// parse, such as an empty box.
	/// </summary>
	void DoMyWindow(int windowID)
	{
		GUI.Label(new Rect(10, 20, 100, 20), "one odds");
		GUI.Label(new Rect(10, 40, 100, 20), "two odds");
		GUI.Label(new Rect(10, 60, 100, 20), "other odds");
		GUI.Label(new Rect(10, 80, 150, 20), "odd bonus (+X%)");
		int.TryParse(GUI.TextField(new Rect(150, 20, 50, 20), oneOdds.ToString()), out oneOdds);
		int.TryParse(GUI.TextField(new Rect(150, 40, 50, 20), twoOdds.ToString()), out twoOdds);
		int.TryParse(GUI.TextField(new Rect(150, 60, 50, 20), otherOdds.ToString()), out otherOdds);
		int.TryParse(GUI.TextField(new Rect(150, 80, 50, 20), oddBonus.ToString()), out oddBonus);
		GUI.DragWindow();
	}

#region chain Methods

	/// <summary>
	/// Appends a tile the caller has already set to selected, moves the end-of-chain marker to it
	/// and advances nextNumberNeeded.
	/// </summary>
	public void addToChain(Nextagon _last)
	{
		// new last
		_last.IsEndOfChain = true;

		// release old last
		if(chain != null && chain.Count > 0)
			chain[chain.Count - 1].IsEndOfChain = false;

		chain.Add(_last);

		nextNumberNeeded++;
		// Above 2 means this was not the first tile, so with a jump armed this pick spends one
		// jump at its chain index; the first tile never needs one because every 1 is available.
		if(jumpEnabled && nextNumberNeeded > 2)
			jumpUse(chain.Count-1);

		m_hexSelectSound.PlayForward();

		enableJumpButton();
		enableCancelButton();
	}

	public int findInChain(Nextagon _hex)
	{
		int index = -1;
		if(chain != null)
		{
			for(int i = 0; i < chain.Count; i++)
			{
				if(_hex == chain[i])
				{
					index = i;
					break;
				}
			}
		}

		return index;
	}
	
	/// <summary>
	/// Tapping the sole tile clears the chain; tapping the last tile validates once its index is at
	/// least MinValidChain - 1. Taps on other chain tiles do nothing.
	/// </summary>
	public void selectInChain(int _index)
	{
		// click on first one
		if(_index == 0 && ChainSize == 1)
			clearChain();
		// click on last valid
		else if(_index == ChainSize - 1 && _index > MinValidChain - 2)
			validateChain();
	}
	
	/// <summary>
	/// Idles every chain tile, starts a fresh chain needing 1 and refunds jumps still recorded. If
	/// no 1-2 start remains, it highlights the best tiles and ends the game 0.2 s later.
	/// </summary>
	public void clearChain()
	{
		m_hexSelectSound.ResetListIndex();

		Nextagon lastInChain = null;
		if(chain != null && chain.Count > 0)
		{
			for(int i = chain.Count - 1; i >= 0; i--)
				chain[i].State = eNextagonState.idle;

			lastInChain = chain[chain.Count - 1];
		}

		chain = new List<Nextagon>();
		nextNumberNeeded = 1;

		if(canMakeChains() > 0)
		{
			revealNextAvailableHex(true);
		}
		else
		{
			showBestNumber();
			Invoke("looseGame", 0.2f);
		}

		jumpCancel();

		enableCancelButton();
	}

	/// <summary>
	/// Drops the last tile at once and schedules a full clear in 1 s; stopCancelChain within that
	/// second keeps the shorter chain. A chain of one or none clears immediately.
	/// </summary>
	public void startCancelChain()
	{
		if(chain != null && chain.Count > 1)
		{
			cutChain(chain.Count-2);
			Invoke("clearChain", 1f);
		}
		else
		{
			clearChain();
		}
	}

	public void stopCancelChain()
	{
		CancelInvoke("clearChain");
	}

	/// <summary>
	/// Keeps indices 0 to _lastIndex and idles the rest; for _lastIndex 1, two tiles remain and
	/// nextNumberNeeded becomes 3. It then re-reveals candidates, marks the new last tile and
	/// refunds jumps spent past it.
	/// </summary>
	public void cutChain(int _lastIndex)
	{
		if(chain != null && chain.Count > 0)
		{
			for(int i = chain.Count-1 ; i > _lastIndex; i--)
			{
				chain[i].State = eNextagonState.idle;
			}
			chain = new List<Nextagon>(chain.GetRange(0, _lastIndex+1));
			nextNumberNeeded = _lastIndex+2;

			revealNextAvailableHex(false);
		}
		if(chain != null && chain.Count > 0)
			chain[chain.Count - 1].IsEndOfChain = true;

		jumpCancel();
		
		enableCancelButton();
	}

	/** Validate chain and refresh Grid after destroy
	 */
	public void validateChain()
	{
		// Playing sounds
		m_hexValidateSound.PlayTrack(chain.Count-2);
		// Removes every selected tile except the chain's last, compacts columns, raises the last
		// tile's number by one and refills removed tiles.
		m_hexFallSound.Invoke("playAsFx", 0.1f);

		m_hexSelectSound.ResetListIndex();

		// adding score
		score = score + chain.Count * (chain.Count + 1) * chain.Count / 2; // calcul foireux mais juste
		// The score added above is n * (n + 1) * n / 2 for n tiles; evaluated left to right, 3
		// tiles give 3 * 4 * 3 / 2 = 18.
		scoreLabel.text = score.ToString("0");

		if (score > scoreMax) 
		{
			inGameBestSprite.enabled = true;
			}

		playerDataManager.UpdateBestScore(score);

		// destroy status active hexagons
		jumpValidate();

		freeNextagons.Clear();
		// Each column is scanned from the bottom row up. Selected tiles other than the chain's
		// last are removed and counted, and every tile above a removal slides down by that count,
		// so empty cells gather at the top. Example: selected tiles at rows 3 and 2 move the tile
		// at row 1 to row 3.
		for(int j = 0; j < columns; j++)
		{
			int destroyCounter = 0;
			for(int i = rows - 1; i >= 0; i--)
			{
				if(allNextagons[i,j] != null && allNextagons[i,j].State == eNextagonState.selected && allNextagons[i,j] != chain[chain.Count - 1])
				{
					destroyCounter++;
					allNextagons[i,j].State = eNextagonState.deleted;
					freeNextagons.Add(allNextagons[i,j]);
					allNextagons[i,j] = null;
				}
				else if(allNextagons[i,j] != null && destroyCounter > 0)
				{
					allNextagons[i,j].moveToPosition(new Vector2(i+destroyCounter, j));
					allNextagons[i+destroyCounter, j] = allNextagons[i,j];
					allNextagons[i,j] = null;
				}
			}
		}

		// item incrementation
		chain[chain.Count - 1].Number++;
		chain[chain.Count - 1].feedbackIncrementNumber();
		// The clearChain that follows sets idle, which the tile holds until this highlight ends.
		chain[chain.Count - 1].State = eNextagonState.recent;
		updateMaxRandomRange(chain[chain.Count - 1].Number);
		
		// item randomization and fall down to grid
		for(int i = 0; i < freeNextagons.Count; i++)
		{
			// Numbers are drawn after the maximum is updated, so a new highest number widens the
			// range randomizeNumber uses.
			freeNextagons[i].Number = randomizeNumber();
			freeNextagons[i].State = eNextagonState.idle;
			fallDown(freeNextagons[i]);
		}
		Invoke("clearChain", 1f);
	}
#endregion

	/// <summary>
	/// Counts possible 1-2 starts. With jumps left any 2 can follow any 1, so 3 ones and 4 twos
	/// give 12; without, it counts each adjacent 1-2 pair. Zero ends the game in clearChain.
	/// </summary>
	int	canMakeChains()
	{
		int count = 0;

		Nextagon[] oneArray = findHexWithValue(1);
		if(oneArray.Length > 0)
		{
			// if jump, no need for 1 -> 1 var useful
			if(jumpCounter > 0)
			{
				count = oneArray.Length * findHexWithValue(2).Length;
			}
			else // else 1 + 1
			{
				for(int i = 0; i < oneArray.Length; i++)
				{
					Nextagon[] neibArray = findNeighbourgs(oneArray[i]);
					for(int j = 0; j < neibArray.Length; j++)
					{
						if(neibArray[j] != null && neibArray[j].Number == 2)
						{
							count++;
						}
					}
				}
			}
		}
		return count;
	}

	/// <summary>
	/// The cancel button accepts input only while a chain has started.
	/// </summary>
	void enableCancelButton()
	{
		if(nextNumberNeeded == 1)
			cancelFeedbackTweenColor.collider.enabled = false;
		else
			cancelFeedbackTweenColor.collider.enabled = true;
	}

	#region Jump API

	/// <summary>
	/// Records the chain index paid for and turns off the jump feedback collider when the last jump
	/// is spent.
	/// </summary>
	public void jumpUse(int _chainIndex)
	{
		jumpIndexList.Add(_chainIndex);
		jumpCounter--;
		if(jumpCounter == 0)
		{
			jumpFeedbackTween.collider.enabled = false;
		}
		jumpTrigger.SendMessage("OnPress", true);
		jumpLabel.text = jumpCounter.ToString("0");

		enableJumpButton();
	}
	/// <summary>
	/// Called by updateMaxRandomRange each time a new highest number is made.
	/// </summary>
	public void jumpGain()
	{
		jumpCounter++;

		jumpAddedTweenObject.SendMessage("Toggle");
		jumpFeedbackTween.collider.enabled = true;
		jumpLabel.text = jumpCounter.ToString("0");
		enableJumpButton();
	}
	/// <summary>
	/// Refunds one jump for each recorded index now past the chain's end; with an empty chain every
	/// recorded jump is refunded.
	/// </summary>
	public void jumpCancel()
	{
		if(jumpEnabled)
			jumpTrigger.SendMessage("OnPress", true);

		if(chain != null)
		{
			int chainCount = chain.Count-1;
			for(int i = jumpIndexList.Count - 1; i >= 0; i--)
			{
				if(jumpIndexList[i] > chainCount)
				{
					jumpIndexList.RemoveAt(i);
					jumpCounter++;
					jumpFeedbackTween.collider.enabled = true;
					jumpLabel.text = jumpCounter.ToString("0");
				}
			}
		}

		enableJumpButton();
	}
	/// <summary>
	/// Spent jumps become final: the list is cleared without refunds.
	/// </summary>
	public void jumpValidate()
	{
		if(jumpEnabled)
			jumpTrigger.SendMessage("OnPress", true);

		jumpIndexList.Clear();
		enableJumpButton();
	}

	/// <summary>
	/// Toggles jump mode; when on, every tile holding the needed number is revealed regardless of
	/// adjacency.
	/// </summary>
	public void enableJump()
	{
		jumpEnabled = !jumpEnabled;
		revealNextAvailableHex(jumpEnabled);

		// sound
		if(jumpEnabled)
			m_jumpUseSound.playAsFx();
	}
	/// <summary>
	/// The jump trigger accepts input only after the first pick and while jumps remain.
	/// </summary>
	private void enableJumpButton()
	{
		if(nextNumberNeeded == 1 || jumpCounter < 1)
			jumpTrigger.collider.enabled = false;
		else
			jumpTrigger.collider.enabled = true;
	}
	/// <summary>
	/// Rewinds the hint tweens and turns them on or off; revealNextAvailableHex turns both off
	/// before deciding.
	/// </summary>
	private void jumpFeedback(bool _enable)
	{
		jumpFeedbackTween.ResetToBeginning();
		jumpFeedbackTween.enabled = _enable;

		jumpFeedbackTweenColor.ResetToBeginning();
		jumpFeedbackTweenColor.enabled = _enable;
	}

	private void cancelFeedback(bool _enable)
	{
		cancelFeedbackTweenColor.ResetToBeginning();
		cancelFeedbackTweenColor.enabled = _enable;
	}
#endregion

	/// <summary>
	/// Row 0 keeps only column 2 and the last row drops its first and last columns, so 5 by 5 gives
	/// 1 + 5 + 5 + 5 + 3 = 19 cells.
	/// </summary>
	public bool existsAtPos(int _row, int _column)
	{
		bool exists = true;

		if(_row < 0 || _row >= rows || _column < 0 || _column >= columns)
		{
			exists = false;
		}
		else
		{
			if(_row == 0 && _column != 2)
			{
				exists = false;
			}
			if(_row == rows - 1)
			{
				if(_column == 0 || _column == columns - 1)
				{
					exists = false;
				}
			}
		}

		return exists;
	}

	public void revealNextAvailableHex()
	{
		revealNextAvailableHex(false);
	}
	
	/// <summary>
	/// Every tile holding nextNumberNeeded is a candidate, and unselected tiles are reset to idle
	/// first. In jump mode or when a 1 is needed all candidates become available, otherwise only
	/// those adjacent to the chain's last tile.
	/// </summary>
	public void revealNextAvailableHex(bool _usingJump)
	{
		List<Nextagon> nextAvailable = new List<Nextagon>();
		Nextagon[] curNeib = null;
		jumpFeedback(false);
		cancelFeedback(false);

		// without jump, only neighbourgs
		if(!_usingJump && chain != null && chain.Count > 0)
		{
			curNeib = findNeighbourgs(chain[chain.Count - 1]);
		}
		
		for(int i = 0; i < rows; i++)
		{
			for(int j = 0; j < columns; j++)
			{
				Nextagon hex = allNextagons[i,j];
				if(hex != null)
				{
					if(hex.Number == nextNumberNeeded)
					{
						nextAvailable.Add(hex);
					}
					if(hex.State != eNextagonState.selected)
					{
						hex.State = eNextagonState.idle;
					}
				}
			}
		}

		// Outside jump mode, the jump hint survives only if jumps remain and candidates exist but
		// none is adjacent; the cancel hint only when no jumps remain, a 2 is needed and none is
		// adjacent.
		bool jumpAvailable = jumpCounter > 0 && nextAvailable.Count > 0;
		bool cancelAvailable = (jumpCounter <= 0 && nextNumberNeeded == 2);
		
		for(int k = 0; k < nextAvailable.Count; k++)
		{
			Nextagon hex = nextAvailable[k];
			// JOKER
			if(_usingJump || nextNumberNeeded == 1)
			{
				jumpAvailable = false;
				hex.State = eNextagonState.available;
			}
			else if(curNeib != null)
			{
				for(int i = 0; i < curNeib.Length; i++)
				{
					if(curNeib[i] == hex)
					{
						cancelAvailable = false;
						jumpAvailable = false;
						hex.State = eNextagonState.available;
						break;
					}
				}
			}
		}
		
		if(jumpAvailable)
		{
			jumpFeedback(true);
		}

		if(cancelAvailable)
		{
			cancelFeedback(true);
		}
	}
	
	Nextagon[] findHexWithValue(int _value)
	{
		List<Nextagon> finded = new List<Nextagon>();
		
		for(int i = 0; i < rows; i++)
		{
			for(int j = 0; j < columns; j++)
			{
				Nextagon hex = allNextagons[i,j];
				if(hex != null && hex.Number == _value)
				{
					finded.Add(hex);
				}
			}
		}
		
		return finded.ToArray();
	}
	
	/// <summary>
	/// Odd columns sit half a cell higher (see posToViewPos), so their diagonal neighbours are in
	/// row - 1, and even columns' in row + 1. Only the lower cells are null-checked, so the array
	/// can hold nulls, which callers skip.
	/// </summary>
	public Nextagon[] findNeighbourgs(Nextagon _current)
	{
		List<Nextagon> neighbourgs = new List<Nextagon>();
		
		if(_current != null)
		{
			Vector2 pos = _current.GridPosition;
			int row = (int)pos.x;
			int column = (int)pos.y;
			
			if(row > 0)
				neighbourgs.Add(allNextagons[row-1, column]);
			
			if(column > 0)
				neighbourgs.Add(allNextagons[row, column-1]);
			
			if(column < columns - 1)
				neighbourgs.Add(allNextagons[row, column+1]);
			
			if(row < rows -1 && allNextagons[row+1,column] != null)
				neighbourgs.Add(allNextagons[row+1, column]);
			
			if(column % 2 == 1 && row > 0)
			{
				if(column > 0)
					neighbourgs.Add(allNextagons[row-1, column-1]);
				
				if(column < columns - 1)
					neighbourgs.Add(allNextagons[row-1, column+1]);
			}
			else if(column % 2 == 0 && row < rows -1)
			{
				if(column > 0 && allNextagons[row+1, column-1] != null)
					neighbourgs.Add(allNextagons[row+1, column-1]);
				if(column < columns - 1 && allNextagons[row+1, column+1] != null)
					neighbourgs.Add(allNextagons[row+1, column+1]);
			}
		}
		
		return neighbourgs.ToArray();
	}

#region Random numbers

	/// <summary>
	/// Highlights tiles holding maxNumberCreated before the loss screen.
	/// </summary>
	private void showBestNumber()
	{
		foreach (Nextagon hex in findHexWithValue(maxNumberCreated))
		{
			hex.State = eNextagonState.recent;
		}
	}
	
	/// <summary>
	/// Refills the per-deal budgets and resets the maximum to 3, the highest starting number.
	/// </summary>
	private void resetRandomStartCounters()
	{
		start1Current = start1Counter;
		start2Current = start2Counter;
		start3Current = start3Counter;
		maxNumberCreated = 3;
	}
	
	/// <summary>
	/// Draws 1 to 3 evenly (the int upper bound of Random.Range is exclusive) and retries until
	/// that number still has budget. Returns -1 once all budgets are spent; the Number setter
	/// ignores it, leaving the tile's old number.
	/// </summary>
	private int randomStartingNumber()
	{
		if(start1Current + start2Current + start3Current <= 0)
			return -1;
		bool success = false;
		int returned = -1;
		while(!success)
		{
			returned = Random.Range(1,4);
			if(returned == 1 && start1Current > 0)
			{
				start1Current--;
				success = true;
			}
			else if(returned == 2 && start2Current > 0)
			{
				start2Current--;
				success = true;
			}
			else if(returned == 3 && start3Current > 0)
			{
				start3Current--;
				success = true;
			}
		}
		return returned;
	}

	/// <summary>
	/// A new highest number grants one jump and is checked for achievements.
	/// </summary>
	private void updateMaxRandomRange(int _number)
	{
		if(_number > maxNumberCreated)
		{
			m_jumpCreateSound.Invoke("playAsFx", 0.2f);
			maxNumberCreated = _number;
			jumpGain();
			playerDataManager.TestNumberAchievement(_number);
		}
	}
	/// <summary>
	/// 1 and 2 gain oddBonus percent per missing tile below four: with oneOdds 4, oddBonus 25 and
	/// one 1 on the board, the weight is 4 * (1 + 3 * 0.25) = 7. With twoOdds 4 and otherOdds 2 the
	/// sum is 13, so draws 0-6 give 1, 7-10 give 2 and 11-12 fall to higher numbers.
	/// </summary>
	private int randomizeNumber()
	{
		int returnedValue = 0;

		int oneOddsCurrent = oneOdds;
		int twoOddsCurrent = twoOdds;
		int oneHexCount = findHexWithValue(1).Length;
		int twoHexCount = findHexWithValue(2).Length;
		// check bonus for 1 or 2
		if(oneHexCount < 4)
			oneOddsCurrent = Mathf.RoundToInt(oneOdds * (1f + ((4 - oneHexCount) * oddBonus/100f)));
		if(twoHexCount < 4)
			twoOddsCurrent = Mathf.RoundToInt(twoOdds * (1f + ((4 - twoHexCount) * oddBonus/100f)));

		int oddSum = oneOddsCurrent + twoOddsCurrent + otherOdds;
		int randomTotal = Random.Range(0, oddSum);
		if(randomTotal < oneOddsCurrent)
		{
			returnedValue = 1;
		}
		else if(randomTotal < oneOddsCurrent + twoOddsCurrent)
		{
			returnedValue = 2;
		}
		else
		{
			// While maxNumberCreated is 3 neither loop runs and index stays 0, so this branch
			// yields 3.
			int maxIndexedSum = 0;
			for(int i = 0; i < maxNumberCreated - 3; i++)
			{
				maxIndexedSum += odds[i];
			}

			// The draw runs from 1 up to the summed weights of numbers 3 to maxNumberCreated-1.
			// The weight search then maps it to a number.
			int otherRandomTotal = Random.Range(1, maxIndexedSum + 1);
			// find which element is this probability
			int currentSum = 0;
			// With odds {5, 3} and a draw of 7, the running sum first reaches 7 or more at index
			// 1, giving 4.
			int index = 0;
			for(index = 0; index < maxNumberCreated - 3; index++)
			{
				currentSum += odds[index];
				if(currentSum >= otherRandomTotal)
					break;
			}

			returnedValue = index + 3;
		}

		return returnedValue;
	}
#endregion
	
	/// <summary>
	/// Places a removed tile in the lowest empty existing cell of the column it left, starting
	/// seven rows above so it tweens down; two removals from one column fill the lower gap first.
	/// </summary>
	public void fallDown(Nextagon _hex)
	{
		int column = (int)_hex.GridPosition.y;
		int row = -1;
		for(int i = 0; i < rows; i++)
		{
			if(allNextagons[i, column] == null && existsAtPos(i, column))
			{
				row = i;
			}
		}
		allNextagons[row, column] = _hex;
		_hex.GridPosition = new Vector2(row - 7, column);
		_hex.moveToPosition(new Vector2(row, column));
	}

	
	/// <summary>
	/// Column 2 is centred at x = 0 and odd columns are raised half a cell. Example with defaults:
	/// row 1, column 3 gives x = (3 - 2) * 158 * 0.75 = 118.5 and y = (-1 + 2) * 138 = 138.
	/// </summary>
	public Vector2 posToViewPos(Vector2 _pos)
	{
		Vector2 viewPos = new Vector2(_pos.y, _pos.x);
		if(viewPos.x % 2 == 1)
			viewPos.y = (-viewPos.y + 2) * (hexaSize - hexaOffset);
		else
			viewPos.y = (-viewPos.y + 1.5f) * (hexaSize - hexaOffset);
		viewPos.x = (viewPos.x - 2) * hexaSize * .75f;
		
		return viewPos;
	}
	
	public Vector2 viewPosToPos(Vector2 _viewPos)
	{
		Debug.Log("NOT WORKING");
		return _viewPos;
	}

	/// <summary>
	/// Logs the board row by row, numbers as two digits plus a space and empty cells as dashes.
	/// </summary>
	public void debugGrid()
	{
		string debug = string.Empty;

		for ( int i = 0; i < rows; i++)
		{
			for ( int j = 0; j < columns ; j++)
			{
				if(allNextagons[i,j] != null)
				{
					debug += allNextagons[i,j].Number.ToString("00 ");
				}
				else
				{
					debug += "--- ";
				}
			}
			debug += "\n";
		}
		
		Debug.Log(debug);
	}
}
