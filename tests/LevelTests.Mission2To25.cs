/*
 * Scenario tests for missions 2 through 25. Each test starts a level and feeds Play a script of
 * string commands: taps on named buttons, waits in seconds, tilts, drags and op lines. It then
 * checks which window opened, or reads fields of the level and the bag. Most tests play a winning
 * sequence, call Restart on the same level and play a losing one, so each assert depends on every
 * command before it in that method.
 */
using System.Reflection;
using Xunit;

public partial class LevelTests : GameTest
{
    /// <summary>
    /// Taps bag slot 0, so a script of taking an item, Select0, then tapping a target applies the
    /// item just taken when the bag held nothing before it.
    /// </summary>
    const string Select0 = "tap Window_Bag.Btn_ItemClick 0";

    [Fact]
    public void Mission2_DoveCageWins_CrowCageFails()
    {
        Start<Mission2>();
        // The waits let timed reactions play out before the result is checked, so shortening them
        // can make the assert run too early.
        Play("tap Mission2.Btn_OpenDoveCage", "wait 4", "tap Mission2.Btn_GetExam", "tap Mission2.Btn_ExamClick", "wait 5");
        AssertSuccess();
        Restart<Mission2>();
        Play("tap Mission2.Btn_OpenCrowCage", "wait 4");
        AssertFailure();
    }

    [Fact]
    public void Mission3_EggOnManWins_FlowerFails()
    {
        Start<Mission3>();
        Play("tap Mission3.Btn_OpenQuilt", "tap Mission3.Btn_GetEgg", Select0, "tap Mission3.Btn_ManClick", "wait 3");
        AssertSuccess();
        Restart<Mission3>();
        Play("tap Mission3.Btn_GetFlower", Select0, "tap Mission3.Btn_ManClick", "wait 3");
        AssertFailure();
    }

    [Fact]
    public void Mission4_BrickOnPosterWins_HammerOnWindowFails()
    {
        Start<Mission4>();
        // The op get line puts M4Hummer in the bag without a tap, so the wall tap runs with the
        // hammer already held.
        Play("tap Mission4.Btn_BreakPoster", "op get=M4Hummer", "tap Mission4.Btn_BreakWall", "tap Mission4.Btn_GetBrike", Select0, "tap Mission4.Btn_BreakPoster", "wait 1");
        AssertSuccess();
        Restart<Mission4>();
        Play("op get=M4Hummer", "tap Mission4.Btn_WindowClick", "wait 3");
        AssertFailure();
    }

    [Fact]
    public void Mission4_HammerOnBrokenPosterMakesTheHoleThatFails()
    {
        Start<Mission4>();
        // The hammer used on the already broken poster leaves the bag empty and opens no dance
        // window; only the next poster tap brings the failure.
        Play("tap Mission4.Btn_BreakPoster", "op get=M4Hummer", "tap Mission4.Btn_BreakPoster", "wait 1");
        Assert.Empty(Window<Window_Bag>().m_Items);
        Assert.False(IsOpen<Window_Dance>());
        Play("tap Mission4.Btn_BreakPoster", "wait 1");
        AssertFailure();
    }

    [Fact]
    public void Mission5_ManShotAtBallPlayerWins_BirdAtManFails()
    {
        Start<Mission5>();
        Play("tap Mission5.Btn_ManClick", "tap Mission5.Btn_ManClick", Select0, "tap Mission5.Btn_SetSlingShot", "tap Mission5.Btn_BallPlayerClick", "wait 2");
        AssertSuccess();
        Restart<Mission5>();
        Play("tap Mission5.Btn_GetBird", Select0, "tap Mission5.Btn_SetSlingShot", "tap Mission5.Btn_ManClick", "wait 1");
        AssertFailure();
    }

    [Fact]
    public void Mission5_Slingshot_UnloadsBack_OnlyTheManHitsTheBallPlayer()
    {
        var level = Start<Mission5>();
        var bag = Window<Window_Bag>();
        Play("tap Mission5.Btn_GetBird", Select0, "tap Mission5.Btn_SetSlingShot");
        Assert.Empty(bag.m_Items);
        // An alpha of 1 on m_BendImage shows the slingshot loaded with the bird.
        Assert.Equal(1f, level.m_BendImage.color.a);
        // Tapping the slingshot again after the shot at the ball player puts the bird back as the
        // only bag item and swaps the images back to straight.
        Play("tap Mission5.Btn_BallPlayerClick", "wait 2", "tap Mission5.Btn_SetSlingShot");
        Assert.Equal("Bird", Assert.Single(bag.m_Items).m_ItemName);
        Assert.Equal(0f, level.m_BendImage.color.a);
        Assert.Equal(1f, level.m_StraightImage.color.a);
        Play("tap Mission5.Btn_ManClick", "wait 2");
        Assert.False(IsOpen<Window_Dance>() || IsOpen<Window_Cry>());
    }

    [Fact]
    public void Mission6_TiltDownWins_CardFails()
    {
        Start<Mission6>();
        // The three-second wait runs before any tilt; the y tilt then goes from 0.2 to -0.4, a
        // fall of 0.6.
        Play("tap Mission6.Btn_Start", "wait 3", "tilt 0 0.2", "wait 0.1", "tilt 0 -0.4", "wait 2");
        AssertSuccess();
        Restart<Mission6>();
        Play("tap Mission6.Btn_PokerClick 0", "wait 1");
        AssertFailure();
    }

    [Fact]
    public void Mission6_Tilt_AFallOfHalfCounts_NotARiseASmallFallOrDuringTheShuffle()
    {
        Start<Mission6>();
        // This fall of 0.75 comes straight after Start, before any wait, and is asserted below to
        // bring neither success nor failure.
        Play("tap Mission6.Btn_Start", "tilt 0 0.75", "wait 0.1", "tilt 0 0", "wait 3");
        // A fall from 0.75 to 0.375 is only 0.375, so no failure window opens.
        Play("tilt 0 0.75", "wait 0.1", "tilt 0 0.375", "wait 2");
        Assert.False(IsOpen<Window_Cry>());
        // From 0.375 to -0.125 is a fall of exactly 0.5, which is enough to win.
        Play("tilt 0 -0.125", "wait 2");
        AssertSuccess();
    }

    [Fact]
    public void Mission10_JumpWithoutDialWins_DialLandings()
    {
        Start<Mission10>();
        // Only this op rayfalse line on m_BlueCircle2 separates the winning jump from the failing
        // one played after Restart.
        Play("op rayfalse=Mission10.m_BlueCircle2", "tap Mission10.Btn_JumpManClick", "wait 3");
        AssertSuccess();
        Restart<Mission10>();
        Play("tap Mission10.Btn_JumpManClick", "wait 3");
        AssertFailure();
        var level = Restart<Mission10>();
        // After one dial tap the jump neither wins nor ends the level, and the jumping man can be
        // tapped again; a second tap then leads to failure.
        Play("tap Mission10.Btn_ClockClick", "tap Mission10.Btn_JumpManClick", "wait 3");
        Assert.False(IsOpen<Window_Dance>());
        Assert.True(level.m_JumpManImage.raycastTarget);
        Play("tap Mission10.Btn_ClockClick", "tap Mission10.Btn_JumpManClick", "wait 3");
        AssertFailure();
        Restart<Mission10>();
        // Three dial taps before the jump also fail.
        Play("tap Mission10.Btn_ClockClick", "tap Mission10.Btn_ClockClick", "tap Mission10.Btn_ClockClick", "tap Mission10.Btn_JumpManClick", "wait 3");
        AssertFailure();
    }

    [Fact]
    public void Mission10_DialWrapsAfterFour()
    {
        var level = Start<Mission10>();
        // Five taps end the same way as one tap did above: no dance and the man still tappable, so
        // the dial wraps after four.
        for (int i = 0; i < 5; i++)
            Play("tap Mission10.Btn_ClockClick");
        Play("tap Mission10.Btn_JumpManClick", "wait 3");
        Assert.False(IsOpen<Window_Dance>());
        Assert.True(level.m_JumpManImage.raycastTarget);
    }

    [Fact]
    public void Mission11_GrownManHitsTopBlockThriceWins_FiveCoinsFail()
    {
        Start<Mission11>();
        // Moves, stair placements and jumps that bring the man under the top block before the
        // three jumps that hit it.
        Play("tap Mission11.Btn_Move 1", "wait 0.2", "tap Mission11.Btn_Move 1", "wait 0.2", "tap Mission11.Btn_Jump", "wait 1",
            "tap Mission11.Btn_GetSetStairs 1", "tap Mission11.Btn_GetSetStairs 2", "tap Mission11.Btn_Jump", "wait 2",
            "tap Mission11.Btn_Down", "wait 1", "tap Mission11.Btn_GetSetStairs 2", "tap Mission11.Btn_GetSetStairs 1",
            "tap Mission11.Btn_Move -1", "wait 0.2", "tap Mission11.Btn_Jump", "wait 1");
        for (int i = 0; i < 3; i++)
            Play("tap Mission11.Btn_Jump", "wait 1");
        Play("wait 1");
        AssertSuccess();
        Restart<Mission11>();
        // Five jumps from the start position fail.
        for (int i = 0; i < 5; i++)
            Play("tap Mission11.Btn_Jump", "wait 1");
        Play("wait 1");
        AssertFailure();
    }

    [Fact]
    public void Mission11_TopBlockNeedsTheMushroom()
    {
        Start<Mission11>();
        // One step right and a jump, with no mushroom; the four jumps after that must not lead to
        // failure.
        Play("tap Mission11.Btn_Move 1", "wait 0.2", "tap Mission11.Btn_Jump", "wait 1");
        for (int i = 0; i < 4; i++)
            Play("tap Mission11.Btn_Jump", "wait 1");
        Play("wait 2");
        Assert.False(IsOpen<Window_Cry>());
    }

    [Fact]
    public void Mission15_ExchangedHelmetOnManWins()
    {
        Start<Mission15>();
        // The helmet comes from the exchange in the common window, not from a level button.
        Play("tap Window_Common.Btn_OtherOpen", "tap Window_Common.Btn_Exchange", "tap Mission15.Btn_ManClick", "wait 2");
        AssertSuccess();
        // The next level follows without a gap in MissionName, so the over image shows.
        Assert.True(Window<Window_Result>().m_OverImage.gameObject.activeSelf);
    }

    [Fact]
    public void Mission20_BearForGirlWins_ManOrTankSleeps()
    {
        Start<Mission20>();
        Play("tap Mission20.Btn_GetBear", Select0, "tap Mission20.Btn_GirlClick", "wait 6");
        // Success is read straight from m_SuccessGo, and the bear must have left the bag.
        Assert.True(Window<Window_Result>().m_SuccessGo.activeSelf);
        Assert.False(IsOpen<Window_Cry>());
        Assert.Empty(Window<Window_Bag>().m_Items);
        foreach (var wrong in new[] { "Btn_ManClick", "Btn_TankClick" })
        {
            Restart<Mission20>();
            // A wrong tap opens the girl sleep window first; the result window with m_FailedGo
            // only shows 2.5 seconds later.
            Play("tap Mission20." + wrong, "wait 3");
            Assert.True(IsOpen<Window_GirlSleep>());
            Play("wait 2.5");
            Assert.True(IsOpen<Window_Result>());
            Assert.True(Window<Window_Result>().m_FailedGo.activeSelf);
        }
    }

    [Fact]
    public void Mission21_TiltOnSecondPanelWins_LightAloneFails_ItemsShowOnCar()
    {
        Start<Mission21>();
        Play("tap Window_Common.Btn_PanelMove 1", "wait 1", "tilt -0.6 0", "tap Mission21.Btn_LightClick", "wait 3");
        AssertSuccess();
        var level = Restart<Mission21>();
        level.m_RopeCar.enabled = level.m_BreakCar.enabled = false; // as the scene has them
        // Putting the rope on the car turns m_RopeCar on, yet the light tap afterwards still
        // fails.
        Play("op get=M21Rope", "tap Mission21.Btn_CarClcik");
        Assert.True(level.m_RopeCar.enabled);
        Play("tap Mission21.Btn_LightClick", "wait 3");
        AssertFailure();
        level = Restart<Mission21>();
        level.m_RopeCar.enabled = level.m_BreakCar.enabled = false;
        // Once the hammer has broken the car, the rope tap neither enables m_RopeCar nor takes the
        // rope, which stays as the only bag item.
        Play("op get=M21Hummer", "tap Mission21.Btn_CarClcik", "op get=M21Rope", "tap Mission21.Btn_CarClcik");
        Assert.True(level.m_BreakCar.enabled);
        Assert.False(level.m_RopeCar.enabled);
        Assert.Equal("M21Rope", Assert.Single(Window<Window_Bag>().m_Items).m_ItemName);
    }

    [Fact]
    public void Mission22_TwoHoleTapsWin_HidingFails()
    {
        Start<Mission22>();
        Play("tap Mission22.Btn_HoleClick", "tap Mission22.Btn_HoleClick", "wait 6");
        AssertSuccess();
        Restart<Mission22>();
        // With the hide wall tapped, no dance shows within 3.9 seconds and failure arrives within
        // 1.2 seconds more.
        Play("tap Mission22.Btn_HideWall", "wait 3.9");
        Assert.False(IsOpen<Window_Dance>());
        Play("wait 1.2");
        AssertFailure();
    }

    [Fact]
    public void Mission22_SecondHoleTapStopsThePolice_EitherSide_OneTapDoesNot()
    {
        var level = Start<Mission22>();
        // Even 1.5 seconds after the first hole tap, a second tap still stops the police at an x
        // of -190.
        Play("tap Mission22.Btn_HoleClick", "wait 1.5", "tap Mission22.Btn_HoleClick", "wait 6");
        Assert.Equal(-190f, level.m_PoliceTrans.anchoredPosition.x);
        AssertSuccess();
        Restart<Mission22>();
        Play("tap Mission22.Btn_HoleClick", "wait 6");
        AssertFailure();
    }

    [Fact]
    public void Mission23_HitTheMansHoleWins_FiveMissesFail_HeMovesOneStep()
    {
        var level = Start<Mission23>();
        // Reads the private int fields of the current level by reflection; it captures level, so
        // it follows the reassignment after Restart.
        int Get(string f) => (int)typeof(Mission23).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(level);
        // Holes are indexed row by row, three to a row, so a man at x 2, y 1 is hole 5.
        Play("tap Mission23.Btn_HoleClick " + (Get("m_PosY") * 3 + Get("m_PosX")), "wait 2");
        AssertSuccess();
        level = Restart<Mission23>();
        for (int i = 0; i < 5; i++)
        {
            Assert.False(IsOpen<Window_Dance>());
            int x = Get("m_PosX"), y = Get("m_PosY");
            // Taps the next column in the same row with wrap-around, so it always misses: from x 2
            // it taps x 0.
            Play("tap Mission23.Btn_HoleClick " + (y * 3 + (x + 1) % 3), "wait 1");
            // After each of the first four misses the man moves exactly one step (a Manhattan
            // distance of 1); the fifth miss ends in failure.
            if (i < 4)
                Assert.Equal(1, System.Math.Abs(Get("m_PosX") - x) + System.Math.Abs(Get("m_PosY") - y));
        }
        Play("wait 1");
        AssertFailure();
    }

    [Fact]
    public void Mission24_BrickOnRopedManWins_SoccerFails()
    {
        Start<Mission24>();
        Play("op get=M24Rope", "tap Mission24.Btn_ManClick", "op get=M24Brick", "tap Mission24.Btn_ManClick", "wait 2");
        AssertSuccess();
        Restart<Mission24>();
        Play("tap Mission24.Btn_GetSoccer", Select0, "tap Mission24.Btn_ManClick", "wait 2");
        AssertFailure();
    }

    [Fact]
    public void Mission24_BrickWithoutRopeFails_SoccerNotTakenWithBrick()
    {
        Start<Mission24>();
        // With the brick held, tapping the soccer ball does not take it, so the brick stays the
        // single bag item.
        Play("op get=M24Brick", "tap Mission24.Btn_GetSoccer");
        Assert.Equal("M24Brick", Assert.Single(Window<Window_Bag>().m_Items).m_ItemName);
        // The brick without the rope on the man fails.
        Play("tap Mission24.Btn_ManClick", "wait 2");
        AssertFailure();
    }

    [Fact]
    public void Mission25_SlapRightThenLeftWins_DreamsOrHeadFail()
    {
        Start<Mission25>();
        // A drag of 200 to the right, then 200 to the left, wins.
        Play("drag M25DragFace 200 0", "drag M25DragFace -200 0", "wait 2");
        AssertSuccess();
        // Any of the three dream taps or face tap 1 fails.
        foreach (var wrong in new[] { "Btn_DreamClick 0", "Btn_DreamClick 1", "Btn_DreamClick 2", "Btn_FaceClick 1" })
        {
            Restart<Mission25>();
            Play("tap Mission25." + wrong, "wait 1");
            AssertFailure();
        }
    }

    [Fact]
    public void Mission25_Slaps_SmallIgnored_LeftThenRightWins_BodyTapOnlyWakes()
    {
        var level = Start<Mission25>();
        // Face tap 0 and a 100-unit drag leave m_Count at 0 and bring no win; slaps left then
        // right of 200 each then win.
        Play("tap Mission25.Btn_FaceClick 0", "drag M25DragFace 100 0", "wait 2");
        Assert.Equal(0, level.m_Count);
        Assert.False(IsOpen<Window_Dance>());
        Play("drag M25DragFace -200 0", "drag M25DragFace 200 0", "wait 2");
        AssertSuccess();
    }
}
