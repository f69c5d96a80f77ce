// A small replacement of the NGUI user-interface library (not NGUI), written from what the game's
// scripts call: widgets that hold their state, tweeners that play over game time, event triggers
// and the delegates the inspector stores for them, and the reader of localisation files.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

/// <summary>
/// Plays from 0 to 1 (forward) or back over duration while enabled, then disables itself and
/// sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	bool forward = true;

	protected void Update()
	{
		factor += (duration > 0f ? Time.deltaTime / duration : 1f) * (forward ? 1f : -1f);
		bool finished = forward ? factor >= 1f : factor <= 0f;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (finished) {
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this);
		}
	}

	public void Play(bool playForward)
	{
		forward = playForward;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		Sample(factor);
	}

	/// <summary>Plays back toward the start once moved off it, else forward.</summary>
	public void Toggle() { Play(factor <= 0f); }

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.color = Color.Lerp(from, to, factor);
	}
}

/// <summary>Fades the panel on its object, else the widget's colour.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float factor)
	{
		float alpha = Mathf.Lerp(from, to, factor);
		UIPanel panel = GetComponent<UIPanel>();
		UIWidget widget = GetComponent<UIWidget>();
		if (panel != null)
			panel.alpha = alpha;
		else if (widget != null)
			widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, alpha);
	}
}

/// <summary>A method on a target with the arguments the inspector stores for it.</summary>
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public object[] parameters;

	public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters)
	{
		this.target = target;
		this.methodName = methodName;
		this.parameters = parameters;
	}

	public void Execute()
	{
		if (target)
			Player.Call(target, methodName, parameters);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list != null)
			foreach (EventDelegate d in list.ToArray())
				d.Execute();
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnPress(bool pressed)
	{
		current = this;
		EventDelegate.Execute(pressed ? onPress : onRelease);
		current = null;
	}

	void OnClick()
	{
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

/// <summary>Reads "KEY = value" lines; blank lines and lines starting with // are skipped.</summary>
public class ByteReader
{
	readonly string text;

	public ByteReader(TextAsset asset) { text = asset.text; }

	public Dictionary<string, string> ReadDictionary()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		StringReader reader = new StringReader(text);
		string line;
		while ((line = reader.ReadLine()) != null) {
			int equals = line.IndexOf('=');
			if (line.TrimStart().StartsWith("//") || equals < 0)
				continue;
			dictionary[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim().Replace("\\n", "\n");
		}
		return dictionary;
	}
}
