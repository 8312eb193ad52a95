using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The proxy of a shape on the game board; it is culled while every slot of its shape lies under an occluding shape
/// </summary>
public class GameShapeProxy : GameShapeProxyBase
{
	private bool ProxyCulled;

	public bool ShapeDropInterpActive
	{
		get { return InterpActive; }
	}

	public void EvaluateProxyVisibility()
	{
		EvaluateProxyVisibility(null);
	}

	/// <summary>
	/// Culls or shows the proxy by the shapes right above its slots (toward the camera): by the occluder map when given,
	/// else by asking their proxies; returns whether the renderer is now enabled
	/// </summary>
	public bool EvaluateProxyVisibility(Dictionary<GameShape, bool> occluders)
	{
		bool covered = LinkedShape != null && LinkedShape.IsOnGameBoard();
		List<BoardSlot> slots = new List<BoardSlot>();
		if (covered)
		{
			LinkedShape.GetOccupiedSlotsCopy(slots);
		}
		foreach (BoardSlot slot in slots)
		{
			BoardPosition pos = slot.BoardPos;
			GameShape above = (pos.Z > 0) ? LinkedShape.OnBoard.TheGameBoard[pos.X, pos.Y, pos.Z - 1].FilledShape : null;
			bool occluding = false;
			if (above != null && above != LinkedShape)
			{
				if (occluders != null)
				{
					occluders.TryGetValue(above, out occluding);
				}
				else
				{
					occluding = above.HasRenderProxy() && above.GetRenderProxy() is GameShapeProxy && (above.GetRenderProxy() as GameShapeProxy).IsOccluding(false, true);
				}
			}
			covered = covered && occluding;
		}
		ProxyCulled = covered;
		UpdateRendererEnabled();
		return IsProxyRendererEnabled();
	}

	/// <summary>
	/// Whether the shape hides the shapes under it: on the board and not about to break, settled in place if
	/// requireSettled (not flying along an interpolation), and drawn if requireRenderer
	/// </summary>
	public bool IsOccluding(bool requireRenderer, bool requireSettled)
	{
		return LinkedShape != null && LinkedShape.IsOnGameBoard() && !LinkedShape.IsPendingDestroy()
			&& !(requireSettled && InterpActive) && !(requireRenderer && !IsProxyRendererEnabled());
	}

	public bool IsProxyRendererEnabled()
	{
		return renderer.enabled;
	}

	public bool IsProxyVisible()
	{
		return renderer.enabled && gameObject.activeInHierarchy;
	}

	protected override void UpdateRendererEnabled()
	{
		renderer.enabled = !ProxyHidden && !IsHiddenForInterpPause() && !ProxyCulled;
	}
}
