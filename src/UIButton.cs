using UnityEngine;

/// <summary>
/// Button script that tints its target with a disabled color while its collider is turned off.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	/// <summary>
	/// Ensure the proper starting state.
	/// </summary>

	protected override void OnEnable ()
	{
		if (isEnabled)
		{
			base.OnEnable();
		}
		else
		{
			// A disabled button snaps straight to disabledColor instead of running the base setup.
			UpdateColor(false, true);
		}
	}

	/// <summary>
	/// See if the mouse is currently hovering over the button.
	/// </summary>

	protected override void OnHover (bool isOver)
	{
		if (isEnabled) base.OnHover(isOver);
	}

	/// <summary>
	/// Forward press events only while the button is enabled.
	/// </summary>

	protected override void OnPress (bool isPressed)
	{
		if (isEnabled) base.OnPress(isPressed);
	}

	/// <summary>
	/// Whether the button is enabled, based on its collider.
	/// </summary>

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			// A missing collider counts as disabled.
			return col && col.enabled;
		}
		set
		{
			Collider col = collider;
			// Without a collider the setter does nothing, and the color is left unchanged.
			if (!col) return;

			// Recolors only on an actual change, and tweens over 0.15 s.
			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateColor(value, false);
			}
		}
	}

	/// <summary>
	/// Tween the target to the default or the disabled color.
	/// </summary>

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		// Without a tweenTarget no color is applied.
		if (tweenTarget)
		{
			Color c = (shouldBeEnabled) ? defaultColor : disabledColor;
			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);
			// Sets the final color and stops the tween, so the change shows at once.
			if (immediate)
			{
				tc.color = c;
				tc.enabled = false;
			}
		}
	}
}
