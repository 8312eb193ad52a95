/*
 * Removes groups of shapes from the active board, either at once or after a delay run in a
 * coroutine. NotifyBoardCreated must supply the board before any break, and only one board is
 * handled. A group break collects the occupied slots of each removed shape into one shared list.
 * It then sends the optional end event and hands those slots to the board's gravity drop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HolyDestroyer : CoreMonoBehaviour
{
	private GameBoard ActiveBoard;
	
	/// <summary>
	/// A second call logs an error but still replaces the board.
	/// </summary>
	virtual public void NotifyBoardCreated( GameBoard newBoard )
	{
		if( ActiveBoard != null )
		{
			Debug.LogError("HolyDestroyer::NotifyBoardCreated called with ActiveBoard already set, can't handle board switching!");
		}
		ActiveBoard = newBoard;
	}
	
	public void QueueGroupShapeBreak( List<GameShape> shapesToBreak, float initialPause, string BreakEndEvent)
	{
		if( shapesToBreak != null )
		{
			// A pause of zero or less breaks immediately within this call. A positive pause, e.g.
			// 0.5, first waits that many seconds in a coroutine. A null list does nothing.
			if( initialPause <= 0f )
			{
				GroupBreaker( shapesToBreak, BreakEndEvent );
			}
			else
			{
				StartCoroutine( GroupBreakerPauseHandler( shapesToBreak, initialPause, BreakEndEvent ) );
			}
		}
	}

	IEnumerator GroupBreakerPauseHandler( List<GameShape> shapesToBreak, float initialPause, string BreakEndEvent )
	{
		yield return new WaitForSeconds (initialPause);
		
		GroupBreaker( shapesToBreak, BreakEndEvent );
	}

    private void GroupBreaker(List<GameShape> shapesToBreak, string BreakEndEvent)
    {
        List<BoardSlot> ChangedSlots = new List<BoardSlot>();
        for (int i = 0; i < shapesToBreak.Count; i++)
        {
            GameShape shapeToBreak = shapesToBreak[i];
            InternalBreaker(shapeToBreak, ChangedSlots);
        }

        // A null or empty event name sends no notification, but the gravity drop below still runs.
        if (!string.IsNullOrEmpty(BreakEndEvent))
        {
            Engine_NotificationManager.SharedInstance.SendNotification(BreakEndEvent, null, null);
        }

        ActiveBoard.PostShatterGravityDrop(ChangedSlots);
    }
	
	/// <summary>
	/// Returns true only when the board reports the shape removed. A null shape, or one not on the
	/// board, only logs a warning and adds no slots.
	/// </summary>
	protected bool InternalBreaker(GameShape shapeToBreak, List<BoardSlot> ChangedSlots)
	{
		bool shapeRemoved = false;
		
		if( shapeToBreak != null )
		{
			if( shapeToBreak.IsOnGameBoard() )
			{
				if( !shapeToBreak.IsPendingDestroy() )
				{
					Debug.LogWarning( shapeToBreak.GetShapeLayoutType().ToString() + " Shape given to breaker isn't tagged as PendingDestroy, these shapes should be pending destroy" );
				}
				shapeToBreak.GetOccupiedSlotsCopy(ChangedSlots);
				shapeRemoved = ActiveBoard.RemoveShapeFromBoardByShapeBreaker(shapeToBreak);
			}
			else if( ActiveBoard.ShapeIsOnBoard( shapeToBreak ) )
			{
				Debug.LogWarning( shapeToBreak.GetShapeLayoutType().ToString() + " shape given to breaker with IsOnGameBoard()==false, but gameboard reports is still on it" );
			}
			else
			{
				Debug.LogWarning( shapeToBreak.GetShapeLayoutType().ToString() + " shape given to breaker with IsOnGameBoard()==false, gameboard thinks shape is NOT on it either" );
			}
		}
		
		return shapeRemoved;
	}
}
