/*
 * Decides whether a board meets its win condition, in one of two ways. The first is finding a
 * fixed-size rectangle of empty columns in the board's per-column fill counts. The second is
 * reaching a percentage of clear vertical stacks. CheckForWinConditionReached dispatches on the
 * win-condition type, applies the player's suit-attachment modifiers, and gets a position for the
 * win area from FindContinuousArea_FixedSize. That search reads slot counts through
 * GetTrackerValueForOffset. Update adds a B-key debug check that times one search on the attached
 * BoardControllerPrototype's board and logs the result.
 */
using UnityEngine;

public class WinTracker : CoreMonoBehaviour
{
  GameBoard TrackingBoard;

  public int winx;
  public int winy;


  void Update()
  {
    if (Input.GetKeyDown(KeyCode.B))
    {
      // A size of zero defaults to 2 so the debug search always runs with valid dimensions.
      if (winx == 0)
      {
        winx = 2;
      }
      if (winy == 0)
      {
        winy = 2;
      }

      // The board is fetched on the first key press and cached for later presses.
      if (TrackingBoard == null)
      {
        TrackingBoard = base.GetComponent<BoardControllerPrototype>().board;
      }

      int outx = 0;
      int outy = 0;

      System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
      sw.Start();
      bool b = FindContinuousArea_FixedSize(TrackingBoard, winx, winy, ref outx, ref outy);
      sw.Stop();
      Debug.Log(Time.time + " profiled " + sw.Elapsed + " is winning? " + b);

      if (b)
      {
        Debug.Log("win at [" + outx + "," + outy + "]");
      }
    }
  }



  public static bool CheckForWinConditionReached(GameBoard board, GameManagerStandard manager, GameWinConditionBase winCond, ref BoardPosition hack_WinAreaCenterPos)
  {
    bool retVal = false;

    if (winCond != null && winCond.IsInitialized())
    {
      if (winCond is GameWinConditionExposedCore_ContinuousArea_FixedSize)
      {
        GameWinConditionExposedCore_ContinuousArea_FixedSize cArea = winCond as GameWinConditionExposedCore_ContinuousArea_FixedSize;
        int xwanted = cArea.BoardToExposeSizeX;
        int ywanted = cArea.BoardToExposeSizeY;

        // The same modifier is added to both dimensions, and each is then clamped to at least 1.
        // Example: a 4×3 base with −1 gives 3×2; with −5 it gives 1×1.
        int sizeModifier =  manager.GetPlayer1Effects().SuitAttachment_GetContinuousArea_FixedSize_FixedModifier();

        xwanted = Mathf.Max(xwanted + sizeModifier, 1);
        ywanted = Mathf.Max(ywanted + sizeModifier, 1);


        int goodIndexX = -1;
        int goodIndexY = -1;
        if (CheckForWinCondition_ContinuousArea_FixedSize(board, xwanted, ywanted, ref goodIndexX, ref goodIndexY))
        {
          // The found index is the rectangle's highest-index corner, because the search extends
          // toward negative offsets, so subtracting half the size moves toward its middle.
          // Example: corner (7,5) with size 4×4 gives (5,3), using integer division.
          hack_WinAreaCenterPos = new BoardPosition(goodIndexX - xwanted / 2, goodIndexY - ywanted / 2, 0);
          retVal = true;
        }
      }
      else if (winCond is GameWinConditionExposedCore_NonContinuous_PercentageAmount)
      {
        GameWinConditionExposedCore_NonContinuous_PercentageAmount percCond = winCond as GameWinConditionExposedCore_NonContinuous_PercentageAmount;

        float percentageModifer =  manager.GetPlayer1Effects().SuitAttachment_GetNonContinuous_PercentageAmount_PercentModifier();

        // The modifier multiplies the target. The clamp below keeps the result above zero and
        // never beyond the whole plane.
        float desiringPct = percCond.BoardToExposePct * percentageModifer;


        desiringPct = Mathf.Clamp(desiringPct, 0.0001f, 1f);

        if (board != null && manager != null && manager.NumSlotsOnPlaneXY > 0)
        {

          // Both counts come from the manager rather than being computed here. Example: 30 clear
          // of 64 slots gives 0.46875.
          float currentPct = (float)manager.NumClearVerticalStacksPlaneXY / (float)manager.NumSlotsOnPlaneXY;

          // The win is declared whether or not the 4×4 area below is found. The centre position is
          // written only when one is found; otherwise the caller's value is kept.
          if (currentPct >= desiringPct)
          {
            retVal = true;

            int xAreaSize = 4;
            int yAreaSize = 4;

            int goodIndexX = -1;
            int goodIndexY = -1;
            if (FindContinuousArea_FixedSize(board, xAreaSize,yAreaSize, ref goodIndexX, ref goodIndexY))
            {
              hack_WinAreaCenterPos = new BoardPosition(goodIndexX - xAreaSize / 2, goodIndexY - yAreaSize / 2, 0);
            }
          }
        }
      }
      else
      {
        Debug.LogWarning("Unrecognized win condition defined");
        retVal = false;
      }
    }

    return retVal;
  }

  /// <summary>
  /// Counts the columns whose tracker byte is 0. The slot total comes from the board size, while
  /// the loop bounds come from the tracker array's own dimensions.
  /// </summary>
  void CheckForCoreExposed(GameBoard board
      , ref int numClearVerticalStacksPlaneXY, ref int numSlotsOnPlaneXY)
  {
    if (board != null)
    {


      numSlotsOnPlaneXY = board.BoardXSize * board.BoardYSize;
      numClearVerticalStacksPlaneXY = 0;

      byte colMeta;
      byte[,] boardColMeta = board.VerticalColumnShapeTracker;
      int xBoardMax = boardColMeta.GetLength(0);
      int yBoardMax = boardColMeta.GetLength(1);

      for (int x = 0; x < xBoardMax; x++)
      {
        for (int y = 0; y < yBoardMax; y++)
        {
          colMeta = boardColMeta[x, y];
          if (colMeta == 0) /*Empty data type meaning everything is good. Bit 0, if a block exists in this vertical stack*/
          {
            numClearVerticalStacksPlaneXY++;
          }
        }
      }
    }
  }




  /// <summary>
  /// Rejects non-positive sizes and a null board with a logged error, returning false, before
  /// delegating to the search.
  /// </summary>
  public static bool CheckForWinCondition_ContinuousArea_FixedSize(GameBoard checkBoard, int XSlotsEmpty, int YSlotsEmpty, ref int goodIndexX, ref int goodIndexY)
  {
    bool retBool = false;

    if (XSlotsEmpty > 0 && YSlotsEmpty > 0)
    {

      if (checkBoard != null)
      {
        retBool = FindContinuousArea_FixedSize(checkBoard, XSlotsEmpty, YSlotsEmpty, ref goodIndexX, ref goodIndexY);

      }
      else
      {
        Debug.LogError("Null gameboard given");
      }
    }
    else
    {
      Debug.LogError("Invalid slot empty params XSlotsEmpty:" + XSlotsEmpty + " YSlotsEmpty:" + YSlotsEmpty);
    }

    return retBool;
  }


  /// <summary>
  /// Scans rows from y = 0 and columns from x = 0, treating (x,y) as the highest-index corner of a
  /// candidate rectangle that extends toward lower indices. It returns the first rectangle in which
  /// every slot reads 0. A slot whose lookup fails reads −1 and so rejects the candidate.
  /// </summary>
  static bool FindContinuousArea_FixedSize(GameBoard checkBoard, int xSlotsEmpty, int ySlotsEmpty, ref int goodIndexX, ref int goodIndexY)
  {
    bool retVal = false;

    if (GameBoardHelpers.IsBoardCreatedAndInitialized(checkBoard) && xSlotsEmpty > 0 && ySlotsEmpty > 0)
    {
      int xJumpCount = 1;
      int yJumpCount = 1;

      // yJumpCount is reset to 1 on each row and never changed, so every row is visited.
      for (int y = 0; y < checkBoard.BoardYSize; y += yJumpCount)
      {
        xJumpCount = 1;
        yJumpCount = 1;
        for (int x = 0; x < checkBoard.BoardXSize; x += xJumpCount)
        {
          xJumpCount = 1;

          int centerValue = GetTrackerValueForOffset(checkBoard, x, y, 0, 0);
          if (centerValue == 0) //If center point of calc, is empty we are already working on an actual candidate.
          {
            bool foundBad = false;
            for (int iX = 0; iX < xSlotsEmpty; iX++)
            {
              for (int iY = 0; iY < ySlotsEmpty; iY++)
              {
                int curvalue = GetTrackerValueForOffset(checkBoard, x, y, -iX, -iY);

                if (curvalue != 0)
                {
                  foundBad = true;
                  break;
                }
              }
              if (foundBad)
              {
                break;
              }
            }
            if (!foundBad)
            {
              goodIndexX = x;
              goodIndexY = y;

              return true;
            }
          }
          else
          {
            // No rectangle of this width whose corner lies at x through x + width − 1 can avoid
            // the filled column x, so those corners are skipped. Example: width 3 with a filled
            // slot at x = 2 makes the next check x = 5.
            xJumpCount = xSlotsEmpty; //If no point of interest, there max safe spot we could have a tall stack ahead of is this, so skip this many spots.
          }
        }
      }

    }
    else
    {
      Debug.LogError("Invalid slot empty params XSlotsEmpty:" + xSlotsEmpty + " YSlotsEmpty:" + ySlotsEmpty);
    }

    return retVal;
  }

  /// <summary>
  /// Returns the fill count at the offset position, or −1 when the board lookup reports failure.
  /// </summary>
  static int GetTrackerValueForOffset(GameBoard checkBoard, int xBaseIndex, int yBaseIndex, int xoffset, int yoffset)
  {
    int retVal = -1;

    BoardPosition actual = new BoardPosition(xBaseIndex + xoffset, yBaseIndex + yoffset, 0);
    byte byteget;
    if (checkBoard.GetNumberFilledBoardSlotsForXY(actual, out byteget))
    {
      retVal = (int)byteget;
    }

    return retVal;
  }

}
