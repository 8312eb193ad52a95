/*
 * Builds the board offsets a program attachment affects, along with a depth value.
 * DestroyPatternFactory picks a shape class by the attachment's inventory ID. That class's
 * constructor sets DestructionDepth and fills ProgramEffectOffset with its base shape, and only
 * then does the factory append extra offsets for the suit pattern modifier. The shapes nest: Burst
 * is the Spark block plus eight cells, and Storm is Burst plus eight more. The Pulse IDs reuse the
 * Spark and Burst shapes with depth 2 instead of 1, and every offset here has 0 as its third
 * value.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgramDestroyPatterns
{
	/// <summary>
	/// Set by each shape's constructor; the factory passes 1 or 2.
	/// </summary>
	public int DestructionDepth;
    /// <summary>
    /// Base-shape offsets come first, followed by any suit-modifier offsets. No offset added in
    /// this file repeats another.
    /// </summary>
    public List<BoardPositionContainer> ProgramEffectOffset = new List<BoardPositionContainer>();

    /// <summary>
    /// Modifier 1 appends the 2 by 2 block with both values in 2..3. Modifier 2 appends that block
    /// plus the mirrored block with both values in -2..-1, and any other value appends nothing. For
    /// example, a Spark with modifier 2 ends with 12 + 8 = 20 offsets.
    /// </summary>
    protected void SetupForSuitPatternModifier(int suitPatternModifier)
    {
        if (suitPatternModifier == 1)
        {
            ProgramEffectOffset.Add(new BoardPositionContainer(2, 2, 0));
            ProgramEffectOffset.Add(new BoardPositionContainer(2, 3, 0));
            ProgramEffectOffset.Add(new BoardPositionContainer(3, 2, 0));
            ProgramEffectOffset.Add(new BoardPositionContainer(3, 3, 0));
        }
        else if (suitPatternModifier == 2)
        {
            ProgramEffectOffset.Add(new BoardPositionContainer(2, 2, 0));
            ProgramEffectOffset.Add(new BoardPositionContainer(2, 3, 0));
            ProgramEffectOffset.Add(new BoardPositionContainer(3, 2, 0));
            ProgramEffectOffset.Add(new BoardPositionContainer(3, 3, 0));

            ProgramEffectOffset.Add(new BoardPositionContainer(-1, -1, 0));
            ProgramEffectOffset.Add(new BoardPositionContainer(-1, -2, 0));
            ProgramEffectOffset.Add(new BoardPositionContainer(-2, -1, 0));
            ProgramEffectOffset.Add(new BoardPositionContainer(-2, -2, 0));
        }
    }

	public static ProgramDestroyPatterns DestroyPatternFactory(SuitAttachment_Program progAttach, int suitPatternModifier)
	{
		ProgramDestroyPatterns progPattern = null;
		// A null attachment or an item that is not a program gives null, and setup is skipped.
		if ( progAttach != null && progAttach.GetInvData().IsProgram() ) 
		{
            // Electric and Pulse variants share shape classes and differ only in depth. An ID with
            // no case leaves the result null.
            switch (progAttach.SA_UnifiedInvID)
            {
                case EInventoryID.Program_ElectricSpark:
                    progPattern = new ProgramDestroyPattern_Spark(1);
                    break;
                case EInventoryID.Program_ElectricBurst:
                    progPattern = new ProgramDestroyPattern_Burst(1);
                    break;
                case EInventoryID.Program_PulseSpark:
                    progPattern = new ProgramDestroyPattern_Spark(2);
                    break;
                case EInventoryID.Program_ElectricStorm:
                    progPattern = new ProgramDestroyPattern_Storm(1);
                    break;
                case EInventoryID.Program_PulseBurst:
                    progPattern = new ProgramDestroyPattern_Burst(2);
                    break;
                default:
                    progPattern = null;
                    break;
            }

            if (progPattern != null)
            {
                // Runs after the constructor, so the modifier cells are appended to a complete
                // base shape.
                progPattern.SetupForSuitPatternModifier(suitPatternModifier);
            }
        }
		return progPattern;
    }
}

/// <summary>
/// Spark is a 12-cell block whose first value runs from -2 to 3 and whose second value is 0 or 1.
/// </summary>
public class ProgramDestroyPattern_Spark : ProgramDestroyPatterns
{
    public ProgramDestroyPattern_Spark(int depth)
    {
        DestructionDepth = depth;

        ProgramEffectOffset.Add(new BoardPositionContainer(0, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(0, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-1, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-2, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-1, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-2, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(2, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(3, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(2, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(3, 1, 0));
    }
}

/// <summary>
/// Burst is the same 12-cell block plus 2 by 2 blocks above and below it where the first value is 0
/// or 1, giving 20 cells in all.
/// </summary>
public class ProgramDestroyPattern_Burst : ProgramDestroyPatterns
{
    public ProgramDestroyPattern_Burst(int depth)
    {
        DestructionDepth = depth;

        ProgramEffectOffset.Add(new BoardPositionContainer(0, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(0, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-1, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-2, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-1, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-2, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(2, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(3, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(2, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(3, 1, 0));

        // Block with second value 2..3 and first value 0..1.
        ProgramEffectOffset.Add(new BoardPositionContainer(0, 2, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(0, 3, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 2, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 3, 0));

        // Block with second value -1..-2 and first value 0..1.
        ProgramEffectOffset.Add(new BoardPositionContainer(0, -1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(0, -2, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, -1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, -2, 0));
    }
}

/// <summary>
/// Storm is the Burst shape plus two more 2 by 2 blocks on opposite corners, giving 28 cells. With
/// suit modifier 2 it reaches 36.
/// </summary>
public class ProgramDestroyPattern_Storm : ProgramDestroyPatterns
{
    public ProgramDestroyPattern_Storm(int depth)
    {
        DestructionDepth = depth;

        ProgramEffectOffset.Add(new BoardPositionContainer(0, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(0, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-1, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-2, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-1, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-2, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(2, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(3, 0, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(2, 1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(3, 1, 0));

        ProgramEffectOffset.Add(new BoardPositionContainer(0, 2, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(0, 3, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 2, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, 3, 0));

        ProgramEffectOffset.Add(new BoardPositionContainer(0, -1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(0, -2, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, -1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(1, -2, 0));


        // Block with first value -2..-1 and second value 2..3.
        ProgramEffectOffset.Add(new BoardPositionContainer(-1, 2, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-1, 3, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-2, 2, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(-2, 3, 0));

        // Mirrors the previous block: first value 2..3, second value -2..-1.
        ProgramEffectOffset.Add(new BoardPositionContainer(2, -1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(2, -2, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(3, -1, 0));
        ProgramEffectOffset.Add(new BoardPositionContainer(3, -2, 0));
    }
}
