/*
 * Each test loads the Main scene and plays it through the host's commands: look, press, release,
 * wait, swipe, key and menu. It then checks cells and slots on the cube, the scores, the printed
 * sounds and events, and values that move over time. A drag is a gaze on a slot, a press, a gaze
 * on a cell and a release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void NewPlayerGetsTutorialAndHelpPanelThatSkipCloses()
    {
        Load("Main");

        // With empty PlayerPrefs the scene lays out tutorial pieces and fixed slot shapes. The
        // test samples both filled and empty cells so that it can tell this layout from a blank
        // board.
        Assert.True(Filled("L31") && Filled("F32") && Filled("R36"));
        Assert.False(Filled("F33") || Filled("U31"));
        Assert.Equal(new[] { "C2", "B1", "E4" }, new[] { Slot(1), Slot(2), Slot(3) });
        Assert.NotNull(GameObject.Find("HelpPanel"));
        Assert.False(GameDirector.CanRespone);

        // A gaze, a press and a release on the panel form a click, which removes the panel and
        // lets GameDirector accept input.
        Run("look HelpPanel", "press", "release");

        Assert.Null(GameObject.Find("HelpPanel"));
        Assert.True(GameDirector.CanRespone);
    }

    [Fact]
    public void ReturningPlayerGetsSavedBoardScoresAndSlots()
    {
        // Slot keys count from 0 and slot names from 1, so Update0 fills slot 1 and Update2 fills
        // slot 3. Update1 is missing, so slot 2 gets a shape drawn from Scenes.Blocks.
        PlayerPrefs.SetInt("Score", 40);
        PlayerPrefs.SetInt("HighestScore", 90);
        PlayerPrefs.SetString("R5", "Green");
        PlayerPrefs.SetString("Update0", "G2");
        PlayerPrefs.SetString("Update2", "A1");

        // Loaded twice, as on a return to the scene; the second load must fill the slots again.
        Load("Main");
        Load("Main");

        Assert.Equal("Green", Cell("R5").GetChild(0).GetComponent<MeshRenderer>().material.name);
        Assert.True(Filled("R5"));
        Assert.False(Filled("L31"));
        Assert.Equal("40", Text("ScoreValue"));
        Assert.Equal("90", Text("HighestScore"));
        Assert.Equal("G2", Slot(1));
        Assert.Equal("A1", Slot(3));
        Assert.Contains(Slot(2), Scenes.Blocks);
        Assert.Null(GameObject.Find("HelpPanel"));
    }

    [Fact]
    public void DropPlacesAFittingShapeAndReturnsOneThatDoesNot()
    {
        Load("Main");

        // C2 dropped on F14 fills F8, F14 and F20, three cells one row apart in one column. Slot 1
        // is then refilled with a shape from Scenes.Blocks.
        Drag("Update1", "F14");

        Assert.True(Filled("F8") && Filled("F14") && Filled("F20"));
        Assert.Equal(1, Count("sound: PutOnSound"));
        Assert.Equal(2, GlobalParameter.Score);
        Assert.Contains(Slot(1), Scenes.Blocks);

        // B1 on F1 is refused, and the shape goes back to slot 2 at its slot scale of 0.55 with
        // the score unchanged.
        Drag("Update2", "F1");

        Assert.False(Filled("F1"));
        Assert.Equal("B1", Slot(2));
        Assert.Equal(0.55f, GameObject.Find("Update2").transform.GetChild(0).localScale.x);
        Assert.Equal(1, Count("sound: PutErrSound"));
        Assert.Equal(2, GlobalParameter.Score);
    }

    [Fact]
    public void FilledRingClearsScoresAndShowsARingEffect()
    {
        Load("Main");

        // B1 on F34 completes cells 31–36 of F, L, B and R together with the tutorial pieces, and
        // all 24 cells clear. The score of 22 equals the 2 a drop scored above plus the 20 the
        // ring table gives for one ring.
        Drag("Update2", "F34");

        Assert.DoesNotContain(Cells("FLBR", i => i > 30), Filled);
        Assert.Equal(22, GlobalParameter.Score);
        Assert.Equal("22", Text("HighestScore"));
        Assert.Equal(1, Count("sound: ClearSound"));
        // The material is taken before waiting because the ring object is destroyed after about
        // half a second.
        Material ring = GameObject.Find("RingRay(Clone)").GetComponent<MeshRenderer>().material;
        Run("wait 0.1");
        Assert.True(ring.GetFloat("Transparent") < 1);
        Run("wait 0.4");
        Assert.Null(GameObject.Find("RingRay(Clone)"));
    }

    [Fact]
    public void GameOverWhenNoSlotShapeFitsAndRestartHidesIt()
    {
        // deadtimes is static and the base constructor does not reset it, so only the rise during
        // this test is checked.
        int deadtimes = GlobalParameter.deadtimes;
        Saved(new[] { "A1", "B1" }, Cells("FLBR", i => true));

        Load("Main");

        Assert.True(GlobalParameter.GameOver);
        Assert.Equal(deadtimes + 1, GlobalParameter.deadtimes);
        Assert.Equal("GAME OVER", Text("GameOver"));

        Run("look RestartButton", "press", "release");

        Assert.Null(GameObject.Find("GameOver"));
    }

    [Fact]
    public void RestartIsIgnoredBehindHelpPanelThenClearsBoardAndAnimatesButton()
    {
        Load("Main");
        Transform mesh = GameObject.Find("RestartButtonMesh").transform;
        Text text = GameObject.Find("RestartButton").GetComponent<Text>();

        // While the help panel is shown, a restart changes nothing: L31 keeps its piece and the
        // button mesh stays at 7.75.
        Run("look RestartButton", "press", "release");
        Assert.True(Filled("L31"));
        Assert.Equal(7.75f, mesh.position.x);

        Run("look HelpPanel", "press", "release");
        Drag("Update1", "F14");
        Run("look RestartButton", "press", "release", "wait 0.1");

        // U and D are included so that the check covers all six faces.
        Assert.DoesNotContain(Cells("FLBRUD", i => true), Filled);
        Assert.Equal("0", Text("ScoreValue"));
        Assert.All(new[] { Slot(1), Slot(2), Slot(3) }, slot => Assert.Contains(slot, Scenes.Blocks));
        // At 0.1 s the button mesh has moved left and the text has lost some blue; at 0.4 s both
        // are back, compared to 3 decimals.
        Assert.True(mesh.position.x < 7.75f);
        Assert.True(text.color.b < 1);
        Run("wait 0.3");
        Assert.Equal(7.75f, mesh.position.x, 3);
        Assert.Equal(1, text.color.b, 3);
    }

    [Fact]
    public void SwipeLeftOrRightTurnsCubeQuarterOverHalfSecond()
    {
        Load("Main");
        Transform cube = GameObject.FindGameObjectWithTag("MagicCube").transform;

        Run("swipe left", "wait 0.2");
        // A left swipe turns y from 0 (read as 360) toward 270, so at 0.2 s it lies strictly
        // between them; at 0.6 s it has settled on 270.
        Assert.InRange(cube.localRotation.eulerAngles.y, 271, 359);
        Run("wait 0.4");
        Assert.Equal(270, cube.localRotation.eulerAngles.y, 2);

        Run("swipe up", "swipe down", "wait 0.6");
        Assert.Equal(270, cube.localRotation.eulerAngles.y, 2);

        Run("swipe right", "wait 0.6");
        // IEEERemainder maps a reading of 360 or just under it to about 0, so a turn back to 0
        // passes however it is read.
        Assert.Equal(0, Math.IEEERemainder(cube.localRotation.eulerAngles.y, 360), 2);
    }

    /// <summary>
    /// Records the order in which the event system calls each pointer handler on its object.
    /// </summary>
    class PointerProbe : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IDragHandler
    {
        public List<string> events = new List<string>();
        public void OnPointerEnter(PointerEventData eventData) => events.Add("enter");
        public void OnPointerExit(PointerEventData eventData) => events.Add("exit");
        public void OnPointerDown(PointerEventData eventData) => events.Add("down");
        public void OnPointerUp(PointerEventData eventData) => events.Add("up");
        public void OnPointerClick(PointerEventData eventData) => events.Add("click");
        public void OnDrag(PointerEventData eventData) => events.Add("drag");
    }

    [Fact]
    public void GazeMovesReticleAndReachesGazedObject()
    {
        Load("Main");
        PointerProbe probe = GameObject.Find("Update3").AddComponent<PointerProbe>();
        PointerProbe next = GameObject.Find("Update2").AddComponent<PointerProbe>();

        Run("look Update3");
        GameObject reticle = GameObject.Find("Reticle");
        Assert.Equal(2f, reticle.transform.position.x);
        Assert.Equal(-4f, reticle.transform.position.y);

        // The press and a renewed gaze on Update3 give down and drag, and the release gives up and
        // click. Gazing at Update2 exits Update3, and gazing at nothing exits Update2 and hides
        // the reticle.
        Run("press", "look Update3", "release", "look Update2", "look");

        Assert.Equal(new[] { "enter", "down", "drag", "up", "click", "exit" }, probe.events);
        Assert.Equal(new[] { "enter", "exit" }, next.events);
        Assert.False(reticle.activeSelf);
    }

    [Fact]
    public void PauseSavesBoardScoresAndSlots()
    {
        Load("Main");
        Drag("Update1", "F14");

        // Pausing writes the board and scores. Cells without a piece store "", and slot 3 keeps E4
        // because no drag used it.
        Engine.Pause(true);

        Assert.Equal(2, PlayerPrefs.GetInt("Score"));
        Assert.Equal(2, PlayerPrefs.GetInt("HighestScore"));
        Assert.Equal("Yellow", PlayerPrefs.GetString("F14"));
        Assert.Equal("Blue", PlayerPrefs.GetString("R31"));
        Assert.Equal("", PlayerPrefs.GetString("F1"));
        Assert.Equal(Slot(1), PlayerPrefs.GetString("Update0"));
        Assert.Equal("E4", PlayerPrefs.GetString("Update2"));
    }

    [Fact]
    public void ScoreTextsShowCurrentScores()
    {
        PlayerPrefs.SetInt("Score", 120);
        PlayerPrefs.SetInt("HighestScore", 300);
        PlayerPrefs.SetString("Update0", "A1");
        Load("Main");

        Drag("Update1", "F14");

        // 120 plus 2 for the drop gives 122, and the highest score of 300 is kept because it is
        // still larger.
        Assert.Equal("122", Text("ScoreValue"));
        Assert.Equal("300", Text("HighestScore"));
        Assert.Equal("122", GameObject.Find("ScoreBoard").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void KeypadEnterSendsGameOverEvent()
    {
        Load("Main");

        // Return alone sends no event, so exactly one printed line is expected, from KeypadEnter.
        Run("key Return", "key KeypadEnter");

        Assert.Equal(1, Count("analytics: GameOver Time=100, Star=3"));
    }

    [Fact]
    public void TestDotweenMenuItemsRestartTheTweens()
    {
        Load("Main");
        Transform target = GameObject.Find("TestDotween").transform;

        // After 1.1 s the tween has reached y = 1; Restart and then ReWind each put it back near
        // 0.
        Run("wait 1.1");
        Assert.Equal(1, target.localPosition.y, 3);
        Run("menu TestDotween Restart");
        Assert.True(target.localPosition.y < 0.1f);

        Run("wait 1.1", "menu TestDotween ReWind");
        Assert.True(target.localPosition.y < 0.1f);
    }
}
