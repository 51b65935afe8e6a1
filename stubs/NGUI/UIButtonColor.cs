// Stand-in for NGUI's UIButtonColor, TweenColor and UIButtonMessage: a button tints its target
// widget on hover and press, and sends its function to its target when clicked.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public float duration = 0.2f;

	bool mStarted;
	Color mColor;

	/// <summary>The colour of the target widget when the button was first used.</summary>
	public Color defaultColor
	{
		get
		{
			if (!mStarted) Init();
			return mColor;
		}
	}

	void Init ()
	{
		mStarted = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		mColor = widget != null ? widget.color : Color.white;
	}

	void Start ()
	{
		if (!mStarted) Init();
	}

	protected virtual void OnEnable ()
	{
		if (mStarted) TweenColor.Begin(tweenTarget, duration, mColor);
	}

	protected virtual void OnHover (bool isOver)
	{
		if (!mStarted) Init();
		TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor);
	}

	protected virtual void OnPress (bool isPressed)
	{
		if (!mStarted) Init();
		TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor);
	}
}

public class TweenColor : MonoBehaviour
{
	public Color from, to;
	public float duration;
	float mElapsed, mLast;

	public Color color
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.color : Color.white;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) widget.color = value;
		}
	}

	/// <summary>Moves the widget's colour to the given one over the seconds, in real time.</summary>
	public static TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		tween.from = tween.color;
		tween.to = color;
		tween.duration = duration;
		tween.mElapsed = 0;
		tween.mLast = Time.realtimeSinceStartup;
		tween.enabled = true;
		return tween;
	}

	void Update ()
	{
		mElapsed += Time.realtimeSinceStartup - mLast;
		mLast = Time.realtimeSinceStartup;
		color = Color.Lerp(from, to, mElapsed / duration);
		if (mElapsed >= duration) enabled = false;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick ()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
