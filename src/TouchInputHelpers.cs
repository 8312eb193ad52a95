/*
 * Turns the movement of a touch since its last position into a direction on the XY plane, snapped
 * to eight or four directions. Movement shorter than the threshold gives zero; otherwise the X
 * component of the normalized movement picks the sector.
 */
using UnityEngine;

public class TouchInputHelpers
{
    /// <summary>
    /// The cut-offs 0.923 and 0.383 are the cosines of 22.5 and 67.5 degrees, which split the
    /// circle into 45-degree sectors; the diagonals use 0.707, about cos 45. A move of (30,10) has
    /// x of about 0.95 and gives right, while (20,20) has x of about 0.707 and gives up-right.
    /// </summary>
    public static Vector3 GetEightDirectionXYForTouchAndLastPosition(Touch touchy, Vector2 lastPosition, float moveThreshold)
    {
        Vector3 returnVector = Vector3.zero;
        
        Vector2 normal = (touchy.position - lastPosition);
        Vector2 normalNormlized = normal.normalized;

        // A touch that has not moved returns zero only while moveThreshold is above zero.
        if (normal.magnitude >= moveThreshold)
        {
            if (Mathf.Abs(normalNormlized.x) >= 0.923f)
            {
                if (normalNormlized.x > 0)
                {
                    returnVector = new Vector3(1f, 0f, 0f);
                }
                else
                {
                    returnVector = new Vector3(-1f, 0f, 0f);
                }
            }
            else if (Mathf.Abs(normalNormlized.x) >= 0.383f)
            {
                if (normalNormlized.x > 0)
                {
                    if (normalNormlized.y > 0)
                    {
                        returnVector = new Vector3(0.707f, 0.707f, 0f);
                    }
                    else
                    {
                        returnVector = new Vector3(0.707f, -0.707f, 0f);
                    }
                }
                else
                {
                    if (normalNormlized.y > 0)
                    {
                        returnVector = new Vector3(-0.707f, 0.707f, 0f);
                    }
                    else
                    {
                        returnVector = new Vector3(-0.707f, -0.707f, 0f);
                    }
                }
            }
            else
            {
                // The sign tests use strict greater-than, so an exact zero component falls to the
                // negative direction.
                if (normalNormlized.y > 0)
                {
                    returnVector = new Vector3(0f, 1f, 0f);
                }
                else
                {
                    returnVector = new Vector3(0f, -1f, 0f);
                }
            }
        }

        return returnVector;
    }

    public static Vector3 GetFourDirectionXYForTouchAndLastPosition(Touch touchy, Vector2 lastPosition, float moveThreshold)
    {
        Vector3 returnVector = Vector3.zero;

        Vector2 normal = (touchy.position - lastPosition);
        Vector2 normalNormlized = normal.normalized;

        if (normal.magnitude >= moveThreshold)
        {
            // 0.707 is about cos 45 degrees, so the split falls on the diagonals: (20,19) gives
            // right, while (19,20) gives up.
            if (Mathf.Abs(normalNormlized.x) >= 0.707f)
            {
                if (normalNormlized.x > 0)
                {
                    returnVector = new Vector3(1f, 0f, 0f);
                }
                else
                {
                    returnVector = new Vector3(-1f, 0f, 0f);
                }
            }
            else
            {
                if (normalNormlized.y > 0)
                {
                    returnVector = new Vector3(0f, 1f, 0f);
                }
                else
                {
                    returnVector = new Vector3(0f, -1f, 0f);
                }
            }
        }

        return returnVector;
    }
}
