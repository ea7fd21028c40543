/*
 * Plays Mission26 to Mission40 through the scripted input and checks that the right actions reach
 * a success result and the wrong ones a failure result. It also checks that short, early or
 * misplaced input ends nothing. AssertSuccess and AssertFailure check the outcome, Restart<T>
 * reloads a level, and the NoEnd helper waits and checks that neither wake window has opened.
 * Timings are chosen just past each level's delays, and several tests act after an outcome began
 * to check that the level ends only once.
 */
using Xunit;

public partial class LevelTests : GameTest
{
    // Runs the game that long and checks no wake window has opened.
    private void NoEnd(float seconds)
    {
        Play("wait " + seconds);
        Assert.False(IsOpen<Window_Cry>());
        Assert.False(IsOpen<Window_Dance>());
    }

    [Fact]
    public void Mission26_ThreeWheelsAndDragDownWins_ManAloneTimesOut()
    {
        // Three wheels, then the man, then dragging M26Down 150 down, reach success within four
        // seconds.
        Start<Mission26>();
        Play("tap Mission26.Btn_AddWhell 0", "tap Mission26.Btn_AddWhell 1", "tap Mission26.Btn_AddWhell 2",
            "tap Mission26.Btn_ManClick", "drag M26Down 0 -150", "wait 4");
        AssertSuccess();
        Restart<Mission26>();
        // The man alone ends nothing for 2.8 seconds, then fails by 3.1 seconds.
        Play("tap Mission26.Btn_ManClick");
        NoEnd(2.8f);
        Play("wait 0.3");
        AssertFailure();
    }

    [Fact]
    public void Mission27_SwitchOnManWins_ThirdScreenTapSawOrBoomFails()
    {
        Start<Mission27>();
        // The first two taps on the man add nothing to the bag, the third adds one item, and the
        // fourth wins.
        Play("tap Mission27.Btn_ManClick", "tap Mission27.Btn_ManClick");
        Assert.Empty(Window<Window_Bag>().m_Items);
        Play("tap Mission27.Btn_ManClick");
        Assert.Single(Window<Window_Bag>().m_Items);
        Play("tap Mission27.Btn_ManClick");
        AssertSuccess();
        Restart<Mission27>();
        // Two screen taps end nothing, and the third fails. Holding the saw or the boom makes the
        // first screen tap fail.
        Play("tap Mission27.Btn_ScreenClick", "wait 1", "tap Mission27.Btn_ScreenClick", "wait 1");
        NoEnd(0);
        Play("tap Mission27.Btn_ScreenClick", "wait 1.1");
        AssertFailure();
        foreach (var item in new[] { "M27Saw", "M27Boom" })
        {
            Restart<Mission27>();
            Play("op get=" + item, "tap Mission27.Btn_ScreenClick", "wait 1.3");
            AssertFailure();
        }
    }

    [Fact]
    public void Mission28_LinePulledFullOnItem3Wins_OtherItemFails()
    {
        Start<Mission28>();
        // Item 3, then the line pulled 100 down, wins. Item 1 fails by itself after 5.5 seconds.
        Play("tap Mission28.BtnItemClick 3", "wait 1.2", "drag M28DragLine 0 -100", "wait 4.5");
        AssertSuccess();
        Restart<Mission28>();
        Play("tap Mission28.BtnItemClick 1", "wait 5.5");
        AssertFailure();
    }

    [Fact]
    public void Mission29_ManWins_TargetFails()
    {
        Start<Mission29>();
        Play("tap Mission29.Btn_ManClick", "wait 1.1");
        AssertSuccess();
        Restart<Mission29>();
        Play("tap Mission29.Btn_TargerClick 2", "wait 1.3");
        AssertFailure();
    }

    [Fact]
    public void Mission30_TouchInEachBoxWins_SignFails()
    {
        Start<Mission30>();
        // One touch in each of the three boxes, at x 160, 290 and 420, wins.
        Play("touch 160 430 290 430 420 430", "wait 0.6");
        AssertSuccess();
        // Touches held on, or put down after a sign's outcome began, end the level no second time.
        Play("wait 1", "untouch");
        Assert.False(IsOpen<Window_Cry>());
        Restart<Mission30>();
        // After a sign tap, the winning touches still end in failure.
        Play("tap Mission30.Btn_SignClick 0", "touch 160 430 290 430 420 430", "untouch", "wait 0.6");
        AssertFailure();
    }

    [Fact]
    public void Mission31_TwoTripsArrowAndDoor0Wins_Door1Fails()
    {
        Start<Mission31>();
        // Door 0 twice, then the arrow used on the block, then door 0 again, wins. Door 1 fails at
        // once.
        Play("tap Mission31.Btn_DoorClick 0", "wait 1.1", "tap Mission31.Btn_DoorClick 0", "wait 1.1",
            "op get=M31Arrow", "tap Mission31.Btn_BlockClick", "wait 0.6", "tap Mission31.Btn_DoorClick 0");
        AssertSuccess();
        Restart<Mission31>();
        Play("tap Mission31.Btn_DoorClick 1");
        AssertFailure();
    }

    [Fact]
    public void Mission32_WhiteInSlotWins_EnemyAfterWhiteManOrNeitherFails()
    {
        Start<Mission32>();
        Play("drag M32DragWhite -165 -272", "tap Mission32.Btn_EnemyClick", "wait 0.3");
        AssertSuccess();
        // An empty string means the enemy is tapped with nothing before it.
        foreach (var taps in new[] { "WhiteClick", "ManClick", "" })
        {
            Restart<Mission32>();
            if (taps != "")
                Play("tap Mission32.Btn_" + taps);
            Play("tap Mission32.Btn_EnemyClick", "wait 0.3");
            AssertFailure();
        }
    }

    [Fact]
    public void Mission33_BareScreenPressCountsDownToFailure_FlippedGunShotWinsAndStopsIt()
    {
        var m = Start<Mission33>();
        // A press on bare screen starts the countdown. From 0.5 seconds it reads 3, 2, 1, 0, one
        // step per second, since each pass waits 0.4 plus 0.6, and failure follows 0.
        Play("press 100 100", "release", "wait 0.5");
        foreach (var shown in new[] { "3", "2", "1", "0" })
        {
            Assert.Equal(shown, m.m_TimeText.text);
            NoEnd(0.4f);
            Play("wait 0.6");
        }
        AssertFailure();
        m = Restart<Mission33>();
        // A press held 1.5 seconds starts the timer too. The gun and the shot then clear its text
        // and win.
        Play("press 100 100", "wait 1.5", "release");
        Assert.NotEqual("", m.m_TimeText.text);
        Play("tap Mission33.Btn_GunClick", "tap Mission33.Btn_ShotEnemy", "wait 4");
        Assert.Equal("", m.m_TimeText.text);
        AssertSuccess();
    }

    [Fact]
    public void Mission34_HammeredAssistantThenCurtainWins_CurtainOrGlassFails()
    {
        Start<Mission34>();
        Play("op get=M34Hummer", "tap Mission34.Btn_AssistantClick", "tap Mission34.Btn_CurtainClick", "wait 2.4");
        AssertSuccess();
        Restart<Mission34>();
        Play("tap Mission34.Btn_CurtainClick", "wait 2.9");
        AssertFailure();
        Restart<Mission34>();
        Play("op get=M34Hummer", "tap Mission34.Btn_GlassClick", "wait 2.9");
        AssertFailure();
    }

    [Fact]
    public void Mission35_HammerOnHoleWins_LightSwitchOrHammerOnManFails()
    {
        Start<Mission35>();
        Play("op get=M35Hummer", "tap Mission35.Btn_Hole", "wait 1.6");
        AssertSuccess();
        foreach (var fail in new[] { "Btn_TrafficLightClick", "Btn_SwitchCLick", "Btn_ManClick" })
        {
            Restart<Mission35>();
            Play("op get=M35Hummer", "tap Mission35." + fail, "wait 1.1");
            AssertFailure();
        }
    }

    [Fact]
    public void Mission36_FourShakesManDownWins_TiltShakesUprightOrWalkEndFail()
    {
        Start<Mission36>();
        // Four alternating tilts past 0.5, after the man is tapped, win within five seconds.
        Play("press 100 100", "release", "tap Mission36.Btn_ManClick",
            "tilt 0 0.6", "tilt 0 -0.6", "tilt 0 0.6", "tilt 0 -0.6", "wait 5");
        AssertSuccess();
        // Each entry fails: a sideways tilt, four shakes without tapping the man, or waiting until
        // the walk ends. Commas split one entry into several steps.
        foreach (var moves in new[] { "tilt 0.8 0", "tilt 0 0.6,tilt 0 -0.6,tilt 0 0.6,tilt 0 -0.6", "wait 4" })
        {
            Restart<Mission36>();
            Play("tilt 0 0", "press 100 100", "wait 0.6", "release");
            Play(moves.Split(','));
            Play("wait 1.1");
            AssertFailure();
            // The walk begun by the press is killed, so its end opens no second Dance.
            Play("wait 5");
            Assert.False(IsOpen<Window_Dance>());
        }
    }

    [Fact]
    public void Mission37_SpringFromMenuWins_ArrowsFail()
    {
        Start<Mission37>();
        // The spring taken from the menu and set on the level wins. Either arrow fails.
        Play("tap Window_Common.Btn_OtherOpen", "tap Window_Common.Btn_Spring", "tap Mission37.Btn_SetSpring", "wait 4");
        AssertSuccess();
        foreach (var arrow in new[] { "Left", "Right" })
        {
            Restart<Mission37>();
            Play("tap Mission37.Btn_" + arrow + "ArrowClick", "wait 4");
            AssertFailure();
        }
    }

    [Fact]
    public void Mission38_CutSecondChuteWins_LandingWithChuteFails()
    {
        Start<Mission38>();
        // Three taps on the man and a 100 cut on the second chute win. Landing with the chute
        // still on fails after 23 seconds.
        Play("press 100 100", "release", "tap Mission38.Btn_ManClick", "tap Mission38.Btn_ManClick",
            "tap Mission38.Btn_ManClick", "drag M38Cut 100 0", "wait 8");
        AssertSuccess();
        Restart<Mission38>();
        Play("press 100 100", "wait 0.6", "release", "tap Mission38.Btn_ManClick", "wait 23");
        AssertFailure();
    }

    [Fact]
    public void Mission39_HoldOnTopWins_BgOrTopTwiceFails()
    {
        Start<Mission39>();
        // A 1.1-second hold on the top wins 2.1 seconds later.
        Play("press 320 668", "wait 1.1", "release", "wait 2.1");
        AssertSuccess();
        Restart<Mission39>();
        // A hold on the top after the failure began wins no second time.
        Play("tap Mission39.Btn_BgClick", "press 320 668", "wait 1.1", "release", "wait 2.1");
        AssertFailure();
        Restart<Mission39>();
        // A single tap on the top ends nothing for 1.1 seconds, and a second tap fails.
        Play("tap Mission39.Btn_TopClick");
        NoEnd(1.1f);
        Play("tap Mission39.Btn_TopClick", "wait 1.1");
        AssertFailure();
    }

    [Fact]
    public void Mission40_TouchesEitherSideWin_RemovingAllThreeFails()
    {
        Start<Mission40>();
        // Touches at 200 and 440 on the same row win.
        Play("touch 200 568 440 568", "wait 0.3");
        AssertSuccess();
        // Touches held on, or put down after the failure began, end the level no second time.
        Play("wait 0.5", "untouch");
        Assert.False(IsOpen<Window_Cry>());
        Restart<Mission40>();
        // Removing the chair and the stump ends nothing. Removing the table too fails, even with
        // the winning touches put down after it.
        Play("tap Mission40.Btn_ChairClick", "tap Mission40.Btn_StumpClick");
        NoEnd(0.3f);
        Play("tap Mission40.Btn_TableClick", "touch 200 568 440 568", "untouch", "wait 0.3");
        AssertFailure();
    }

    [Fact]
    public void PressesOnTheLevelDoNotStartItsTimer()
    {
        // Presses at (320,568) land on the level, so neither Mission33's timer nor Mission36's
        // walk starts.
        var m = Start<Mission33>();
        Play("press 320 568", "release");
        NoEnd(5);
        Assert.Equal("", m.m_TimeText.text);
        Start<Mission36>();
        Play("press 320 568", "release");
        NoEnd(5.5f);
    }

    [Fact]
    public void Mission36_CountsOnlyAlternatingShakesPastHalf()
    {
        Start<Mission36>();
        // Only tilts past 0.5 whose sign differs from the last counted shake are counted. 0.6
        // counts 1, the second 0.6 is the same sign, −0.4 is too small and the next 0.6 is the
        // same sign again. Then −0.6 counts 2 and 0.6 counts 3, so −0.6 makes 4 and wins.
        Play("press 100 100", "release", "tap Mission36.Btn_ManClick",
            "tilt 0 0.6", "tilt 0 0.6", "tilt 0 -0.4", "tilt 0 0.6", "tilt 0 -0.6", "tilt 0 0.6");
        NoEnd(1.1f);
        Play("tilt 0 -0.6", "wait 1.1");
        AssertSuccess();
    }

    [Fact]
    public void Mission39_PressReleasedEarlyOrOutsideTheTopDoesNotWin()
    {
        Start<Mission39>();
        // A 0.8-second hold on the top is too short, and a 1.2-second hold at (100,100) is off the
        // top.
        Play("press 320 668", "wait 0.8", "release");
        NoEnd(3);
        Play("press 100 100", "wait 1.2", "release");
        NoEnd(3);
    }

    [Fact]
    public void TouchesOutsideTheBoxesDoNotWin()
    {
        Start<Mission30>();
        // Each set changes the winning 160/290/420 at y 430: only two touches, 170 beside 160, the
        // middle moved to 230, y moved to 470 and 500, or a fourth touch added.
        foreach (var touches in new[] { "160 430 290 430", "160 430 170 430 420 430", "160 430 230 430 420 430", "160 430 290 470 420 500", "160 430 290 430 420 430 170 430" })
            Play("touch " + touches, "untouch");
        NoEnd(1);
        Start<Mission40>();
        // Touches at 200 and 250, the winning pair plus a touch at (320,100), and 440 alone all
        // end nothing.
        Play("touch 200 568 250 568", "untouch", "touch 200 568 440 568 320 100", "untouch", "touch 440 568", "untouch");
        NoEnd(0.5f);
    }

    [Fact]
    public void DragsThatFallShortDoNotWin()
    {
        Start<Mission26>();
        // Mission26 needs all three wheels before its drag counts. Short drags end nothing, and a
        // later drag that completes the move still wins.
        Play("tap Mission26.Btn_AddWhell 0", "tap Mission26.Btn_AddWhell 1", "drag M26Down 0 -150");
        NoEnd(0.5f);
        Play("tap Mission26.Btn_AddWhell 2", "drag M26Down 0 -90", "drag M26Down 0 50");
        NoEnd(0.5f);
        Play("drag M26Down 0 -20");
        AssertSuccess();

        Start<Mission28>();
        // On Mission28 an upward drag and short pulls end nothing, and a further pull then wins.
        Play("tap Mission28.BtnItemClick 3", "wait 1.2", "drag M28DragLine 0 100", "drag M28DragLine 0 -60");
        NoEnd(5);
        Play("drag M28DragLine 0 -20", "wait 4.5");
        AssertSuccess();

        Start<Mission32>();
        // Dropping the white at x −100 instead of −165 misses the slot, so the enemy tap fails.
        Play("drag M32DragWhite -100 -272", "tap Mission32.Btn_EnemyClick", "wait 0.3");
        AssertFailure();

        Start<Mission38>();
        // A 60 cut falls short and ends nothing for eight seconds, and the next cut drag still
        // wins.
        Play("press 100 100", "release", "tap Mission38.Btn_ManClick", "tap Mission38.Btn_ManClick",
            "tap Mission38.Btn_ManClick", "drag M38Cut 60 0");
        NoEnd(8);
        Play("drag M38Cut -50 0", "wait 5");
        AssertSuccess();
    }
}
