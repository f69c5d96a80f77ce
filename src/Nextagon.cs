/*
 * A single tile of the NextaGrid board: it holds a number, a selection state and a grid position,
 * and keeps its sprite, label and position tween in step with them. Taps arrive in OnSelectHex,
 * which forwards to the grid; the grid then writes State, Number and position back. The recent
 * state is a timed highlight: State writes made during it are held in nextState and applied by
 * Update once stateRecentDuration passes.
 */
using UnityEngine;
using System.Collections;

public class Nextagon : MonoBehaviour
{
	private const string defaultSpriteName 		= "[SPRITE]-Hexagon_Small_Grey";
	private const string selectedSpriteName		= "[SPRITE]-Hexagon_Small_Green";
	private const string availableSpriteName	= "[SPRITE]-Hexagon_Small_Yellow";
	private const string recentSpriteName		= "[SPRITE]-Hexagon_Small_Blue";

	#region Inspector Parameters

	[SerializeField]
	private int number;
	private eNextagonState state;
	private eNextagonState nextState;
	[SerializeField]
	private float stateRecentDuration;
	private float stateRecentTimer;

	private NextaGrid grid;
	[SerializeField]
	private Vector2 gridPosition;

	private Transform m_transform;

	private Color defaultColor = new Color(0.7412f, 0.7725f, 0.7922f); // #BDC5CA
	private Color selectedColor = Color.white;
	private Color availableColor = Color.white;
	private Color recentColor = Color.white;
	private UISprite sprite;
	[SerializeField]
	private UISprite transitionSprite;
	private UILabel label;
	private TweenPosition posTween;
	#endregion

#region Mono

	void Awake()
	{
		state = eNextagonState.idle;
		stateRecentTimer = 0;
		init();
		refreshView(state);
	}

	/// <summary>
	/// Looks up the sprite, label and tween; MyTransform also calls it.
	/// </summary>
	void init()
	{
		sprite = GetComponent<UISprite>();
		label = GetComponentInChildren<UILabel>();
		posTween = GetComponent<TweenPosition>();
	}

	/// <summary>
	/// Clears state and timer and rewinds both tweens without redrawing the sprite.
	/// </summary>
	public void reset()
	{
		state = eNextagonState.idle;
		stateRecentTimer = 0;
		posTween.ResetToBeginning();

		UITweener transitionTweener = transitionSprite.GetComponent<UITweener>();
		transitionTweener.ResetToBeginning();
	}

	/// <summary>
	/// Caches the transform on first use and runs init with it, so the component lookups exist even
	/// if this runs before Awake.
	/// </summary>
	public Transform MyTransform
	{
		get {
			if(m_transform == null)
			{
				m_transform = transform;
				init();
			}
			return m_transform; }
	}

	void Start()
	{
	}
	
	void Update()
	{
		if(state == eNextagonState.recent)
		{
			stateRecentTimer += Time.deltaTime;
			if(stateRecentTimer > stateRecentDuration)
			{
				state = nextState;
				stateRecentTimer = 0;
				refreshView(state);
			}
		}
	}
#endregion

#region accessors

	/// <summary>
	/// Values of zero or below are ignored, keeping the old number and label.
	/// </summary>
	public int Number
	{
		get { return number; }
		set { 
			if(value > 0)
			{
				number = value;
				refreshValue(value);
			}
		}
	}
	/// <summary>
	/// Writes during recent are deferred, and only the latest one is kept.
	/// </summary>
	public eNextagonState State
	{
		get { return state; }
		set { 
			if(state == eNextagonState.recent)
			{
				nextState = value;
			}
			else
			{
				state = value;
				stateRecentTimer = 0;
				refreshView(value);
			}
		}
	}

	/// <summary>
	/// Only changes the look of a selected tile: the chain's end shows the recent sprite, the
	/// others the selected sprite; state is unchanged.
	/// </summary>
	public bool IsEndOfChain
	{
		set { 
			if(state == eNextagonState.selected)
			{
				if(value)
				{
					refreshView(eNextagonState.recent);
				}
				else
				{
					refreshView(eNextagonState.selected);
				}
			}
		}
	}

	/// <summary>
	/// Snaps the view to the new cell at once; Grid must be set first.
	/// </summary>
	public Vector2 GridPosition
	{
		get { return gridPosition; }
		set { 
			gridPosition = value;
			setView(grid.posToViewPos(value));
		}
	}

	public void moveToPosition(Vector2 _pos)
	{
		gridPosition = _pos;
		moveView(grid.posToViewPos(_pos));
	}
	/// <summary>
	/// GridPosition reports the target immediately, while the tween starts only after _delay.
	/// </summary>
	public void moveToPosition(Vector2 _pos, float _delay)
	{
		gridPosition = _pos;
		StartCoroutine(waitToMove(_pos, _delay));
	}
	
	IEnumerator waitToMove(Vector2 _pos, float _delay)
	{
		yield return new WaitForSeconds(_delay);
		moveView(grid.posToViewPos(_pos));
	}
	public NextaGrid Grid
	{
		set { grid = value; }
	}
#endregion

	/// <summary>
	/// Available tiles join the chain; selected tiles let the grid choose between clearing and
	/// validating; any other state ignores the tap.
	/// </summary>
	public void OnSelectHex()
	{
		switch(state)
		{
			case eNextagonState.available:
				State = eNextagonState.selected;
				grid.addToChain(this);
				grid.revealNextAvailableHex();
				break;
			case eNextagonState.selected:
				int index = grid.findInChain(this);
				grid.selectInChain(index);
				break;
		}
	}

	#region View Refresh

	/// <summary>
	/// Copies the current sprite to transitionSprite and replays its tween before swapping in the
	/// sprite and label colour for _state; any other state gets the grey default.
	/// </summary>
	private void refreshView(eNextagonState _state)
	{
		UITweener transitionTweener = transitionSprite.GetComponent<UITweener>();

		// FEEDBACK Temp
		transitionSprite.spriteName = sprite.spriteName;
		transitionTweener.ResetToBeginning();
		transitionTweener.PlayForward();

		switch(_state)
		{
			case eNextagonState.selected:
				sprite.spriteName = selectedSpriteName;
				label.color = selectedColor;
				break;
			case eNextagonState.available:
				sprite.spriteName = availableSpriteName;
				label.color = availableColor;
				break;
			case eNextagonState.recent:
				sprite.spriteName = recentSpriteName;
				label.color = recentColor;
				break;
			default:
				sprite.spriteName = defaultSpriteName;
				label.color = defaultColor;
				break;
		}
	}
	private void refreshValue(int _number)
	{
		label.text = _number.ToString();
	}

	private void setView(Vector2 _viewPos)
	{
		Vector3 viewTarget = MyTransform.localPosition;
		viewTarget.x = _viewPos.x;
		viewTarget.y = _viewPos.y;
		MyTransform.localPosition = viewTarget;
	}

	/// <summary>
	/// Tweens from the current local position to the target, keeping z, and sets scale to 0.8.
	/// </summary>
	private void moveView(Vector2 _viewPos)
	{
		Vector3 viewTarget = MyTransform.localPosition;
		posTween.from = viewTarget;
		viewTarget.x = _viewPos.x;
		viewTarget.y = _viewPos.y;
		posTween.to = viewTarget;
		
		MyTransform.localScale = Vector3.one * .8f;
		posTween.ResetToBeginning();
		posTween.PlayForward();
	}

	private void feedbackDestroy()
	{
		Debug.Log("NO FEEDBACK FOR DESTRUCTION");
	}

	public void feedbackIncrementNumber()
	{
		if(label)
			label.GetComponent<TweenScale>().Toggle();
		// Animation
	}
#endregion
}
