/*
 * Plays the clock scripts through ClockScene and the engine stub, then checks hand counts, angles,
 * the AM/PM side, the walls and what is logged. xUnit makes one instance per test, so each test
 * gets its own scene from the field initializer, and NewScene resets the shared static engine. The
 * constructor points Console at a StringWriter, so Logged sees only what is printed after the
 * scene has started; Dispose puts the console back. The helpers turn keys and clicks into frames,
 * and SetClock waits 55 steps, a little over a second, after each press so a hand ends its move
 * before the next press.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Loads the scene through the start's own code and plays it by the stand-in's input and fixed steps.</summary>
public class ClockTests : IDisposable
{
    /// <summary>
    /// Kept so Dispose can restore the console that the runner and other tests write to.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter log = new StringWriter();
    private readonly ClockScene scene = new ClockScene();
    private readonly TimesHand_Set_Controller hands;
    private readonly Times_Button_Contoroller buttons;
    private readonly Ans_Judgement_Director director;

    public ClockTests()
    {
        Console.SetOut(log);
        hands = scene.Script<TimesHand_Set_Controller>();
        buttons = scene.Script<Times_Button_Contoroller>();
        director = scene.Script<Ans_Judgement_Director>();
    }

    public void Dispose() => Console.SetOut(console);

    private static void Steps(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step();
    }

    /// <summary>The key is down for one frame; an arrow key moves its hand at the next fixed step, in the frame after.</summary>
    private static void Press(KeyCode key)
    {
        Engine.Press(key);
        Steps(2);
    }

    private void Click(string name)
    {
        // For these top-level objects localPosition is also their world place. A named object with
        // no collider, such as a hand, is missed.
        Engine.Click(scene.Objects[name].transform.localPosition);
        Engine.Step();
    }

    private static void StepUntil(Func<bool> condition)
    {
        // Fails after 2000 steps, or 40 s of game time, instead of looping forever.
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i < 2000, "the condition never came");
            Engine.Step();
        }
    }

    private float Angle(string name) => scene.Objects[name].transform.rotation.eulerAngles.z;

    private string[] Logged => log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

    /// <summary>
    /// Keys 1, 2 and 3 hold the question's hour, minute and second.
    /// </summary>
    private int Question(int key) => director.Ans_TiemNumber_Dict[key];

    /// <summary>Turns the hour and minute hands together, then catches the second hand resting at second.</summary>
    private void SetClock(int hour, int minute, int second, bool amPm)
    {
        // The side starts true, so one DownArrow gives false.
        if (!amPm) Press(KeyCode.DownArrow);
        // The hour counts down with LeftArrow, so hour h needs (12 − h) % 12 presses: 9 needs 3
        // and 0 needs none. Minute m needs m RightArrows. Both keys go down in the same frame, so
        // for hour 9 and minute 5 the loop makes 5 rounds, with LeftArrow in the first 3.
        for (int i = 0; i < Math.Max((12 - hour) % 12, minute); i++)
        {
            if (i < (12 - hour) % 12) Engine.Press(KeyCode.LeftArrow);
            if (i < minute) Engine.Press(KeyCode.RightArrow);
            Steps(55);
        }
        if (second != 0)
        {
            Press(KeyCode.UpArrow);
            // The second hand keeps turning after UpArrow, so this waits until it rests on the
            // wanted count.
            StepUntil(() => hands.Second_Count == second && hands.Second_Count_JustFit_Flag);
        }
    }

    private void SetClockToQuestion() => SetClock(Question(1), Question(2), Question(3), director.Judge_AMorPM);

    [Fact]
    public void QuestionShowsItsPrefabsUnderTheAnchorsAndHandsItToTheDirector()
    {
        // The question is random, so twenty scenes cover several values; each new scene replaces
        // the engine state of the test's own scene.
        for (int run = 0; run < 20; run++)
        {
            var next = new ClockScene();
            var answer = next.Script<Ans_Judgement_Director>();
            Assert.Equal(new[] { 1, 2, 3 }, answer.Ans_TiemNumber_Dict.Keys);
            string[] shown = ClockScene.Anchors.Select(anchor => next.Objects[anchor].transform.GetChild(0).gameObject.name).ToArray();
            // A value of 0 is shown by the "12" prefab, and the sign is "+" when Judge_AMorPM is
            // true.
            string[] expected = answer.Ans_TiemNumber_Dict.Values.Select(n => n == 0 ? "12" : n.ToString())
                .Append(answer.Judge_AMorPM ? "+" : "-").ToArray();
            Assert.Equal(expected, shown);
        }
    }

    [Fact]
    public void RightArrowTurnsTheMinuteHandOneStepClockwiseOverOneSecond()
    {
        Press(KeyCode.RightArrow);
        Assert.Equal(1, hands.Minute_Count);
        Steps(25);
        // A turn lasts about 50 steps, and z falls from 360 toward 330 for a clockwise step, so
        // after 26 steps it lies between 340 and 350.
        Assert.InRange(Angle("minute_Hand"), 340f, 350f);
        Steps(26);
        Assert.Equal(330f, Angle("minute_Hand"), 0.01f);
        // A press in a frame that holds no fixed step is kept for the next one.
        Engine.Press(KeyCode.RightArrow);
        // Half a step moves time to 0.01, short of the next fixed step at 0.02. The following Step
        // reaches 0.03 and runs it.
        Engine.Frame(Engine.FixedDeltaTime / 2);
        Engine.Step();
        Assert.Equal(2, hands.Minute_Count);
    }

    [Fact]
    public void LeftArrowTurnsTheHourHandBackFromZeroToEleven()
    {
        Press(KeyCode.LeftArrow);
        Assert.Equal(11, hands.Hour_Count);
        Steps(55);
        // Eleven sits at 360 − 30·11 = 30 degrees.
        Assert.Equal(30f, Angle("hour_Hand"), 0.01f);
    }

    [Fact]
    public void UpArrowSpinsTheSecondHandAFullTurnRestingAtEachStep()
    {
        Press(KeyCode.UpArrow);
        var rests = new List<int>();
        for (int i = 0; i < 1300; i++)
        {
            Engine.Step();
            if (hands.Second_Count_JustFit_Flag)
            {
                // A resting count c sits at 360 − 30c, so count 3 rests at 270 and count 0 at 360,
                // which folds to 0.
                Assert.Equal((360 - 30 * hands.Second_Count) % 360, Math.Round(Angle("second_Hand")) % 360);
                if (rests.Count == 0 || rests[^1] != hands.Second_Count) rests.Add(hands.Second_Count);
            }
        }
        // Over 1300 steps, or 26 s, each count rests once in order, and the hand ends back at 0,
        // still resting.
        Assert.Equal(Enumerable.Range(1, 11).Append(0), rests);
        Assert.True(hands.Second_Count_JustFit_Flag);
    }

    [Fact]
    public void DownArrowTurnsTheAmPmButtonAndTogglesTheSide()
    {
        Assert.True(buttons.Now_AMorPM);
        Press(KeyCode.DownArrow);
        Assert.False(buttons.Now_AMorPM);
        // A half turn about x gives |x| = sin 90° = 1.
        Assert.Equal(1f, Math.Abs(scene.Objects["AM_PM_Button"].transform.localRotation.x), 0.0001f);
        Press(KeyCode.DownArrow);
        Assert.True(buttons.Now_AMorPM);
        // A frame that holds two fixed steps still turns it once.
        Engine.Press(KeyCode.DownArrow);
        Engine.Frame(2 * Engine.FixedDeltaTime);
        Assert.False(buttons.Now_AMorPM);
    }

    [Fact]
    public void ClicksAreReadByRaycastAndAMissDoesNothing()
    {
        // (700, 700) lies outside every button box, which span x from 60 to 540 at y = 100.
        Engine.Click(new Vector3(700, 700, 0));
        Engine.Step();
        Click("hour_Hand");
        Assert.Equal((0, 0, 0, true), (hands.Hour_Count, hands.Minute_Count, hands.Second_Count, buttons.Now_AMorPM));
        Click("hour_Hand_Button");
        Click("minute_Hand_Button");
        Click("second_Hand_Button");
        Click("AM_PM_Button");
        // One click on each button gives hour 0 to 11, minute 1, second 1 and the side false.
        Assert.Equal((11, 1, 1, false), (hands.Hour_Count, hands.Minute_Count, hands.Second_Count, buttons.Now_AMorPM));
        // A click in a frame that holds no fixed step still counts.
        Engine.Click(scene.Objects["AM_PM_Button"].transform.localPosition);
        Engine.Frame(Engine.FixedDeltaTime / 2);
        Assert.True(buttons.Now_AMorPM);
    }

    [Fact]
    public void ARightAnswerByClickOpensTheWallsAndStopsTheHands()
    {
        SetClockToQuestion();
        Click("Answer_Button");
        Assert.Contains("正解", Logged);
        Assert.Equal(275f, scene.Objects["Time_Wall"].transform.rotation.eulerAngles.y, 0.01f);
        Assert.Equal(85f, scene.Objects["Button_Wall"].transform.rotation.eulerAngles.y, 0.01f);
        float minute = Angle("minute_Hand");
        Press(KeyCode.RightArrow);
        Steps(55);
        // After a right answer, arrow keys no longer move the hands.
        Assert.Equal(minute, Angle("minute_Hand"));
    }

    [Fact]
    public void TheReturnThatAnsweredEndsTheGameOneSecondLater()
    {
        SetClockToQuestion();
        // Pressed in a frame that holds no fixed step.
        Engine.Press(KeyCode.Return);
        Engine.Frame(Engine.FixedDeltaTime / 2);
        // Game time is 0.01 after the half frame and 0.99 after these 49 steps, so the game must
        // still run here and stop at the step that reaches 1.01.
        Steps(49);
        Assert.True(Engine.Running);
        Assert.DoesNotContain("ゲーム終了", Logged);
        Engine.Step();
        Assert.False(Engine.Running);
        Assert.Equal("ゲーム終了", Logged.Last());
    }

    [Fact]
    public void HintButtonShowsAndHidesTheHintPanel()
    {
        // The panel is Canvas's child 1, after hint_Button.
        GameObject panel = scene.Objects["Canvas"].transform.GetChild(1).gameObject;
        Assert.False(panel.activeSelf);
        buttons.Hint_ButtonDown();
        Assert.True(panel.activeSelf);
        buttons.Hint_ButtonDown();
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void SpaceLogsTheCounts()
    {
        Press(KeyCode.LeftArrow);
        Press(KeyCode.UpArrow);
        // Logged once in a frame that holds two fixed steps.
        Engine.Press(KeyCode.Space);
        Engine.Frame(2 * Engine.FixedDeltaTime);
        // Two steps after UpArrow the second hand is moving, so just is False.
        Assert.Equal(new[] { "hour:11", "minute:0", "second:1", "just:False" }, Logged);
    }

    [Fact]
    public void CountsWrapAroundTheDial()
    {
        // Twelve RightArrows bring the minute count back around to 0.
        SetClock(0, 12, 0, true);
        Assert.Equal(0, hands.Minute_Count);
        Assert.Equal(0f, Math.Round(Angle("minute_Hand")) % 360);
        for (int i = 0; i < 12; i++)
        {
            Press(KeyCode.LeftArrow);
            Steps(55);
        }
        Assert.Equal(0, hands.Hour_Count);
        Assert.Equal(0f, Math.Round(Angle("hour_Hand")) % 360);
        // One more LeftArrow from 0 wraps to 11 again.
        Press(KeyCode.LeftArrow);
        Assert.Equal(11, hands.Hour_Count);
    }

    [Fact]
    public void APressWhileAHandMovesIsIgnored()
    {
        Press(KeyCode.RightArrow);
        Steps(10);
        // Ten steps into a one-second move, both this press and the click are ignored.
        Press(KeyCode.RightArrow);
        Click("minute_Hand_Button");
        Steps(55);
        Assert.Equal(1, hands.Minute_Count);
        Assert.Equal(330f, Angle("minute_Hand"), 0.01f);
    }

    [Fact]
    public void WrongAnswersChangeNothingAndTheNextTryCounts()
    {
        // The minute is one too high, so Return answers wrong. SetClock(0, 11, …) then adds 11:
        // with an asked minute of 4, 5 + 11 = 16, and 16 % 12 = 4, while the hour needs no press.
        SetClock(Question(1), (Question(2) + 1) % 12, 0, director.Judge_AMorPM);
        Press(KeyCode.Return);
        SetClock(0, 11, 0, true);
        Assert.Equal(Question(2), hands.Minute_Count);
        // Answered while the hand moves past the asked second (past 1 where 0 is asked).
        Press(KeyCode.UpArrow);
        StepUntil(() => hands.Second_Count == Math.Max(Question(3), 1) && !hands.Second_Count_JustFit_Flag);
        Press(KeyCode.Return);
        // This rests on the asked second, then DownArrow flips the side away from the question, so
        // Return is still wrong.
        StepUntil(() => hands.Second_Count == Question(3) && hands.Second_Count_JustFit_Flag);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Assert.Empty(Logged);
        Assert.Equal(0f, scene.Objects["Time_Wall"].transform.rotation.eulerAngles.y, 0.01f);
        Press(KeyCode.DownArrow);
        // KeypadEnter answers as Return does once the side is flipped back.
        Press(KeyCode.KeypadEnter);
        Assert.Equal(new[] { "正解" }, Logged);
    }
}
