/*
 * Runs the BoardEditor scene on the editor platform with scripted clicks on slot and shape
 * proxies, key presses and IMGUI buttons. It then reads back the selected shape's info labels, the
 * proxies' renderers and the logged refusals. Shape proxies are named by layout and position, so a
 * move or a delete is checked by looking up the name at the new place.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Job 28: the board editor (BoardEditor, on the editor platform) run with the mouse, keys and IMGUI buttons; and its
// refusals, its Breakable blocks and its camera shift when no shape is selected.
public class EditorTests : IDisposable
{
    private readonly PlayerRun Run = new PlayerRun();

    public void Dispose()
    {
        Run.Dispose();
    }

    // what the script's commands print
    private string Then(string script)
    {
        // Run.Then returns everything printed so far in the run. Its length after an empty step
        // marks where this script's output begins, so only the new text is returned.
        int start = Run.Then("").Length;
        return Run.Then(script).Substring(start);
    }

    private static bool Shown(string proxy)
    {
        // A proxy hidden by a view filter keeps its GameObject, but its renderer is disabled.
        return Host.FindByPath(proxy).GetComponent<Renderer>().enabled;
    }

    [Fact]
    public void ShapesArePlacedOnSlotsThenSelectedShownWithTheirShatterComboMovedAndDeleted()
    {
        // Places three T shapes on layer 7. The first two touch each other and the third touches
        // neither.
        Run.Run("BoardEditor", "gui T Shape\nclick Slot(2,2,7)\nclick Slot(5,2,7)\nclick Slot(2,6,7)", "Editor");
        string info = Then("click ShapeT(2,2,7)\ngui Show Only Shatter Shapes\nframes 1\nlabels");
        Assert.Contains("BoardPosition:(2,2,7)", info);
        Assert.Contains("In Breakable Combo:True", info);
        // The touch count includes the selected shape itself: 2 here, and 1 once it stands alone
        // below.
        Assert.Contains("Combo Touch Count:2", info);
        Assert.True(Shown("ShapeT(5,2,7)"));
        Assert.False(Shown("ShapeT(2,6,7)"));
        Run.Then("gui Show All Shapes\nframes 1");
        Assert.True(Shown("ShapeT(2,6,7)"));

        // UpArrow and Minus move the selected shape +1 in y and -1 in z, to (2,3,6). It no longer
        // touches anything, so the shatter-only view now hides (5,2,7) as well.
        info = Then("key UpArrow\nkey Minus\ngui Show Only Shatter Shapes\nframes 1\nlabels");
        Assert.Contains("BoardPosition:(2,3,6)", info);
        Assert.Contains("In Breakable Combo:False", info);
        Assert.Contains("Combo Touch Count:1", info);
        Assert.False(Shown("ShapeT(5,2,7)"));
        // Backspace deletes the selected proxy and clears the selection, after which (5,2,7)
        // renders again.
        info = Then("key Backspace\nframes 1\nlabels");
        Assert.Null(Host.FindByPath("ShapeT(2,3,6)"));
        Assert.DoesNotContain("Selected Shape", info);
        Assert.True(Shown("ShapeT(5,2,7)"));
    }

    [Fact]
    public void ShapesThatDoNotFitAreRefused_ASingleBlockIsBreakable_AndArrowsWithoutSelectionShiftTheCamera()
    {
        string output = Run.Run("BoardEditor", "key RightArrow\nframes 10\nclick Slot(4,4,7)\ngui T Shape\nclick Slot(0,0,7)", "Editor");
        // With nothing selected, RightArrow moves the camera instead of a shape; ten frames later
        // the camera's x and y are (5,4).
        Assert.Equal(new Vector2(5f, 4f), (Vector2)Camera.main.transform.position);
        // Both placement clicks are refused with the same message: the one made before any shape
        // button was pressed, and the T shape at the corner (0,0,7).
        Assert.Equal(2, Regex.Matches(output, "Cannot fit shape").Count);

        // A Breakable block is in no combo and has a touch count of 0. Equals tries a +1 z move,
        // which is refused at (4,4,7).
        output = Then("gui Breakable Block\nclick Slot(4,4,7)\nclick ShapeSingleBlock(4,4,7)\nkey Equals\nframes 1\nlabels");
        Assert.Contains("ShapeType:Breakable", output);
        Assert.Contains("In Breakable Combo:False", output);
        Assert.Contains("Combo Touch Count:0", output);
        Assert.Contains("Cannot move shape at (4,4,7) by (0,0,1)", output);
    }
}
