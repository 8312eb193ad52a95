using UnityEngine;

/// <summary>
/// The render side of a shape: keeps its model where the board layout puts the shape's anchor, flies it along
/// drop interpolations, hides and shows it and highlights it for a combo
/// </summary>
public class GameShapeProxyBase : CoreMonoBehaviour
{
	protected Color ComboHighlightColor = Color.white;

	// the shape this proxy renders, set when the shape links it up
	internal GameShape LinkedShape;
	protected bool ProxyHidden;
	protected bool InterpActive;
	private bool InterpHiddenDuringPause;
	private float InterpPauseTimeLeft;
	private float InterpElapsed;
	private float InterpDuration;
	private Vector3 InterpStart;
	private Vector3 InterpEnd;

	public void HideProxy(bool hide)
	{
		ProxyHidden = hide;
		UpdateRendererEnabled();
	}

	public void HighlightForCombo()
	{
		renderer.material.color = ComboHighlightColor;
	}

	public void SetupInterpForShapeDrop(Vector3 from, Vector3 to, float t)
	{
		SetupInterpForShapeWithHidePause(from, to, 0f, false, t);
	}

	/// <summary>
	/// Waits pauseTime at from (hidden meanwhile if hideDuringPause), then moves to to over interpTime
	/// </summary>
	public void SetupInterpForShapeWithHidePause(Vector3 from, Vector3 to, float pauseTime, bool hideDuringPause, float interpTime)
	{
		InterpStart = from;
		InterpEnd = to;
		InterpPauseTimeLeft = pauseTime;
		InterpHiddenDuringPause = hideDuringPause;
		InterpElapsed = 0f;
		InterpDuration = interpTime;
		InterpActive = true;
		MyTransform.position = from;
		UpdateRendererEnabled();
	}

	public void ShapeMovedToNewAnchorPosition(BoardPosition p)
	{
		Vector3 worldPos = HACK_BoardLayoutManager.GetLayoutManager().GetWorldCenterPositionForBoardPositionWithWeird(p);
		if (InterpActive)
		{
			// the whole flight moves along with its end
			InterpStart += worldPos - InterpEnd;
			InterpEnd = worldPos;
		}
		else
		{
			MyTransform.position = worldPos;
		}
	}

	protected bool IsHiddenForInterpPause()
	{
		return InterpActive && InterpHiddenDuringPause && InterpPauseTimeLeft > 0f;
	}

	protected virtual void UpdateRendererEnabled()
	{
		renderer.enabled = !ProxyHidden && !IsHiddenForInterpPause();
	}

	private void Update()
	{
		if (!InterpActive)
		{
			return;
		}
		if (InterpPauseTimeLeft > 0f)
		{
			InterpPauseTimeLeft -= Time.deltaTime;
			MyTransform.position = InterpStart;
		}
		else
		{
			InterpElapsed += Time.deltaTime;
			float alpha = (InterpDuration > 0f) ? InterpElapsed / InterpDuration : 1f;
			MyTransform.position = InterpHelpers.Smerp(InterpStart, InterpEnd, alpha);
			InterpActive = alpha < 1f;
		}
		UpdateRendererEnabled();
	}
}
