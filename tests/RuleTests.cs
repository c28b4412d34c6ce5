/*
 * Loads saved boards into the Main scene and checks the game's rules directly: which drops are
 * refused, when the game-over check counts a death, which rings CubeComputer finds and how
 * AddScore turns a ring count into points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void DropIsRefusedOffTheFaceAcrossARowOrOnAPiece()
    {
        Saved(new[] { "C2", "B1", "A1" }, "F20");
        Load("Main");

        // The three drops fail for three reasons: the shape leaves the face, it crosses a row end,
        // or it lands on the saved piece at F20.
        Drag("Update1", "F1");
        Drag("Update2", "F7");
        Drag("Update3", "F20");

        Assert.Equal(3, Count("sound: PutErrSound"));
        Assert.Equal(new[] { "C2", "B1", "A1" }, new[] { Slot(1), Slot(2), Slot(3) });
        Assert.False(Filled("F1") || Filled("F6") || Filled("F7"));
    }

    [Fact]
    public void GameOverCheckFindsOnlyPlacesThatFit()
    {
        // Only F6 and F7 stay open, the last cell of one row and the first of the next.
        Saved(new[] { "A1", "A1", "A1" }, Cells("FLBR", i => true).Except(new[] { "F6", "F7" }).ToArray());
        Load("Main");
        int deadtimes = GlobalParameter.deadtimes;

        foreach (string[] slots in new[] { new[] { "B1" }, new[] { "C2" }, new[] { "A1" }, new[] { "C2", "A1" } })
        {
            NotificationCenter.DefaultCenter().PostNotification(new Notification(null, "CheckGameOver", slots));
        }

        // Two of the four posted checks find no place for their slots and each raise deadtimes by
        // one.
        Assert.Equal(deadtimes + 2, GlobalParameter.deadtimes);
    }

    [Fact]
    public void RingsAreFoundOnEveryFaceAndADropOnRClearsItsRing()
    {
        // Full: ring A6 (bottom rows of F, L, B, R) and ring B3 (column 3 of F, U and D, mirrored
        // to column 4 on B). Ring C4 (R column 4, L column 3, U row 3, D row 4) lacks R4, R10, R16.
        string[] a6 = Cells("FLBR", i => i > 30);
        string[] b3 = Cells("FUD", i => i % 6 == 3).Concat(Cells("B", i => i % 6 == 4)).ToArray();
        string[] c4 = Cells("R", i => i % 6 == 4 && i > 18).Concat(Cells("L", i => i % 6 == 3)).Concat(Cells("U", i => i > 12 && i <= 18)).Concat(Cells("D", i => i > 18 && i <= 24)).ToArray();
        Saved(new[] { "C2", "A1", "A1" }, a6.Concat(b3).Concat(c4).Distinct().ToArray());
        Load("Main");
        CubeComputer computer = GameObject.Find("CubeComputer").GetComponent<CubeComputer>();

        Assert.Equal(new[] { "A6" }, computer.CheckCircle("L32"));
        Assert.Equal(new[] { "A6", "B3" }, computer.CheckCircle("F33"));
        Assert.Equal(new[] { "B3" }, computer.CheckCircle("B4"));
        Assert.Empty(computer.CheckCircle("D20"));

        // C2 on R10 fills R4, R10 and R16 and completes ring C4, so only C4 clears. A6 and B3
        // stay, and the score is 2 plus 20.
        Drag("Update1", "R10");

        Assert.DoesNotContain(c4.Concat(new[] { "R4", "R10", "R16" }), Filled);
        Assert.True(Filled("L32") && Filled("F33"));
        Assert.Equal(22, GlobalParameter.Score);
    }

    [Fact]
    public void ScoreFollowsTheRingCountTable()
    {
        Load("Main");

        // Counts of 6 and above give 1000, -1 gives the 2 of a plain drop and 0 gives nothing.
        foreach ((int count, int points) in new[] { (1, 20), (2, 50), (3, 150), (4, 300), (5, 600), (6, 1000), (9, 1000), (-1, 2), (0, 0) })
        {
            GlobalParameter.Score = 0;
            GlobalParameter.AddScore(count);
            Assert.Equal(points, GlobalParameter.Score);
        }
        // HighestScore keeps the largest value reached in the loop and updates its text.
        Assert.Equal(1000, GlobalParameter.HighestScore);
        Assert.Equal("1000", Text("HighestScore"));
    }
}
