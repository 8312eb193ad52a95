using UnityEngine;

/// <summary>
/// HACK to reach the board layout manager of the scene from anywhere.
/// </summary>
public static class HACK_BoardLayoutManager
{
	private static BoardLayoutManager instance;

	public static BoardLayoutManager GetLayoutManager()
	{
		if (instance == null)
		{
			instance = Object.FindObjectOfType(typeof(BoardLayoutManager)) as BoardLayoutManager;
			if (instance == null)
			{
				Debug.LogError("HACK_BoardLayoutManager found no BoardLayoutManager in the scene");
			}
		}
		return instance;
	}
}
