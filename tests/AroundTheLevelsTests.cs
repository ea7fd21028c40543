/*
 * Drives the game through GameTest's helpers to check the level-select screen, the shared in-level
 * window, the menus, ad removal, hints, dialogs, the result screen, the wake windows, pause and
 * the bag, all from outside. Boot and Start<T> bring the game up, Play feeds it scripted taps,
 * presses, waits and operations, and Window<T>, IsOpen<T> and Output read back the windows and the
 * logged text. Each test acts and then asserts on public fields. Order matters inside a test,
 * because each step builds on the screen, level and bag state that the earlier steps left.
 */
using UnityEngine;
using Xunit;

public class AroundTheLevelsTests : GameTest
{
    /// <summary>
    /// Reads activeSelf rather than activeInHierarchy, so it reports only the component's own
    /// GameObject flag, even when a parent is hidden.
    /// </summary>
    private static bool On(Component c) => c.gameObject.activeSelf;

    [Fact]
    public void Start_LockedLevelRefused_PagingInRange_UnlockedLoads()
    {
        Boot();
        var start = Window<Window_Start>();
        // After a fresh boot, slot 0's lock image is hidden and slot 1's is shown, so only the
        // first slot is open.
        Assert.True(!On(start.m_LockImages[0]) && On(start.m_LockImages[1]));
        // A tap on the locked slot 1 loads nothing, and paging back from the first page leaves the
        // text at "1/4".
        Play("tap Window_Start.Btn_MissionClick 1", "tap Window_Start.Btn_NextPrePage -1");
        Assert.Null(MissionManager.Instance.m_MissionNow);
        Assert.Equal("1/4", start.m_PageText.text);
        // Four forward taps from "1/4" would reach five pages, so the text stopping at "4/4" shows
        // that paging clamps at the last page.
        for (int i = 0; i < 4; i++)
            Play("tap Window_Start.Btn_NextPrePage 1");
        Assert.Equal("4/4", start.m_PageText.text);
        // Slot 2 is hidden on the last page.
        Assert.False(On(start.m_MissionImages[2]));
        for (int i = 0; i < 3; i++)
            Play("tap Window_Start.Btn_NextPrePage -1");
        // Three back taps return from page 4 to page 1, and slot 0 there loads Mission2.
        Play("tap Window_Start.Btn_MissionClick 0");
        Assert.Equal(MissionName.Mission2, MissionManager.Instance.m_MissionNow.m_MissionName);
    }

    [Fact]
    public void LevelScreen_LoadingCard_PanelMove_ClickEffect()
    {
        Boot();
        // At 1.4 seconds the loading card is still up and no banner has been logged. At 1.6
        // seconds the card, its text and its background are all off and the banner has appeared.
        Play("tap Window_Start.Btn_MissionClick 0", "wait 1.4");
        var common = Window<Window_Common>();
        Assert.True(common.m_LoadingImage.enabled);
        Assert.Equal("Loading0", common.m_LoadingImage.sprite.name);
        Assert.Equal("心像世界：看停", common.m_LoadingText.text);
        Assert.DoesNotContain("banner shown", Output);
        Play("wait 0.2");
        Assert.False(common.m_LoadingImage.enabled || common.m_LoadingText.enabled || common.m_LoadingBg.enabled);
        Assert.Contains("Ad: banner shown", Output);
        var level = Level<Mission2>();
        // Mission2 is forced to two panels so that the strip can be paged: each panel step moves
        // it 640 to the left.
        level.m_PanelNums = 2;
        Play("tap Window_Common.Btn_PanelMove 1", "wait 0.5");
        Assert.Equal(-640, level.m_PanelsTrans.anchoredPosition.x);
        Assert.True(common.m_PanelPre.enabled && common.m_PanelNext.enabled);
        // On the last panel the next button is turned off.
        Play("tap Window_Common.Btn_PanelMove 1");
        Assert.False(common.m_PanelNext.enabled);
        // A tap while the strip still slides ends on the panel's place all the same.
        Play("wait 0.25", "tap Window_Common.Btn_PanelMove -1", "wait 0.5");
        Assert.Equal(-640, level.m_PanelsTrans.anchoredPosition.x);
        Play("tap Window_Common.Btn_PanelMove -1", "wait 0.5");
        Assert.Equal(0, level.m_PanelsTrans.anchoredPosition.x);
        Assert.False(common.m_PanelPre.enabled);
        // The expected position is the first press (100,100) measured from (320,568): 100−320 =
        // −220 and 100−568 = −468. The later press at (320,568) does not move the effect.
        Play("press 100 100", "release", "press 320 568");
        Assert.Equal(new Vector3(-220, -468, 0), common.m_ClickEffectTrans.position);
    }

    [Fact]
    public void Menu_Buttons()
    {
        var level = Start<Mission2>();
        var common = Window<Window_Common>();
        // Opening the menu shows its close image. On Mission2 neither the exchange entry nor the
        // spring entry is shown.
        Play("tap Window_Common.Btn_OtherOpen");
        Assert.True(common.m_OtherCloseImage.enabled);
        Assert.False(On(common.m_ExchangeImage) || On(common.m_SpringImage));
        // Closing the menu hides the close image. More Games is checked through the "OpenURL:"
        // line it writes to Output.
        Play("tap Window_Common.Btn_OtherClose", "tap Window_Common.Btn_MoreGame");
        Assert.False(common.m_OtherCloseImage.enabled);
        Assert.Contains("OpenURL: " + AppConst.MoreGameUrl, Output);
        Play("tap Window_Common.Btn_Help", "tap Window_Common.Btn_RemoveAd");
        Assert.True(IsOpen<Window_ShowTip>() && IsOpen<Window_AdRemove>());
        // Help and Remove Ad can be open together. A restart builds a new Mission2 instance and
        // closes both windows.
        Play("tap Window_Common.Btn_Restart", "wait 2");
        Assert.NotSame(level, Level<Mission2>());
        Assert.False(IsOpen<Window_ShowTip>() || IsOpen<Window_AdRemove>());
        // Going back to the start screen leaves no current mission.
        Play("tap Window_Common.Btn_BackToStart");
        Assert.True(IsOpen<Window_Start>());
        Assert.Null(MissionManager.Instance.m_MissionNow);
    }

    [Fact]
    public void Menu_ExchangeOnMission15_SpringOnMission37_GivenOnce()
    {
        // A method group, so each call looks up the Window_Common in use after Start<Mission37>
        // instead of keeping the first one.
        var common = Window<Window_Common>;
        Start<Mission15>();
        Play("tap Window_Common.Btn_OtherOpen");
        Assert.True(On(common().m_ExchangeImage) && !On(common().m_SpringImage));
        // The exchange puts M15Helmet into the bag already selected and hides its menu entry, so
        // the exchange is given only once.
        Play("tap Window_Common.Btn_Exchange", "tap Window_Common.Btn_OtherOpen");
        Assert.True(Window<Window_Bag>().IsSelect("M15Helmet"));
        Assert.False(On(common().m_ExchangeImage));
        Start<Mission37>();
        Play("tap Window_Common.Btn_OtherOpen");
        Assert.True(On(common().m_SpringImage) && !On(common().m_ExchangeImage));
        Play("tap Window_Common.Btn_Spring", "tap Window_Common.Btn_OtherOpen");
        Assert.True(Window<Window_Bag>().IsSelect("M37Spring"));
        Assert.False(On(common().m_SpringImage));
    }

    [Fact]
    public void RemoveAds_RefusedShowsConnectionFailed_PaidRemovesAds()
    {
        Start<Mission2>();
        // With IAPManager left to refuse, Buy shows the connection-failed dialog, turns the
        // loading image off and does not set IsBuyAd.
        Play("tap Window_Common.Btn_RemoveAd", "tap Window_AdRemove.Btn_Buy");
        Assert.Equal("连接失败", Window<Window_CW>().m_CWTitleText.text);
        Assert.False(On(UIRoot.Instance.m_LoadingImage) || GameDataManager.IsBuyAd);
        // m_AnswerPaid is put back in finally so that the purchases later in the run are refused
        // again, even if a step throws.
        try
        {
            IAPManager.Instance.m_AnswerPaid = true;
            Play("tap Window_CW.Btn_CWYes", "tap Window_AdRemove.Btn_Buy");
        }
        finally
        {
            IAPManager.Instance.m_AnswerPaid = false;
        }
        // A paid purchase closes the window and the loading image, takes the banner down and sets
        // both remove-ad flags.
        Assert.False(IsOpen<Window_AdRemove>() || On(UIRoot.Instance.m_LoadingImage) || AdManager.Instance.m_BannerShown);
        Assert.True(GameDataManager.IsBuyAd && UIRoot.Instance.m_isRemoveAllAd);
        // With ads removed, the hint opens its content with no rewarded ad: the content text turns
        // off and no "Ad: reward" line appears.
        Play("tap Window_Common.Btn_Help", "tap Window_ShowTip.OnClickHint");
        Assert.False(On(Window<Window_ShowTip>().m_contentText));
        Assert.DoesNotContain("Ad: reward", Output);
    }

    [Fact]
    public void Hint_AdNotWatchedNotReady_WatchedShowsHintThenAnswer()
    {
        Start<Mission3>();
        // Mission3's hint title is shown. The rewarded ad is not marked watched, so the not-ready
        // dialog opens and Output logs the failure.
        Play("tap Window_Common.Btn_Help", "tap Window_ShowTip.OnClickHint");
        var tip = Window<Window_ShowTip>();
        Assert.Equal("被子底下好像藏着什么东西。", tip.m_title.text);
        Assert.Equal("广告尚未就绪，请稍后再试！", Window<Window_CW>().m_CWContent.text);
        Assert.Contains("看广告失败", Output);
        // While the hint is locked, its content text stays on and the full-hint button cannot be
        // pressed.
        Assert.True(On(tip.m_contentText) && !tip.m_fullHintBtn.interactable);
        // Marking the ad as watched lets the next hint tap succeed. The content text turns off and
        // the full-hint button becomes usable.
        AdManager.Instance.m_RewardWatched = true;
        Play("tap Window_CW.Btn_CWYes", "tap Window_ShowTip.OnClickHint");
        Assert.True(!On(tip.m_contentText) && tip.m_fullHintBtn.interactable);
        // The full hint closes Window_ShowTip and shows the level's answer in Window_Tips.
        Play("tap Window_ShowTip.OnClickFullHint");
        Assert.False(IsOpen<Window_ShowTip>());
        Assert.Equal("掀开被子拿到鸡蛋，选中鸡蛋后点击男人。", Window<Window_Tips>().m_ContentText.text);
    }

    [Fact]
    public void Hint_FromMission6_RatingFirst_YesOpensAppraiseAndGrants()
    {
        Start<Mission6>();
        // From Mission6 the hint first asks for a rating. Cancelling leaves the content text on,
        // so no hint is given.
        Play("tap Window_Common.Btn_Help", "tap Window_ShowTip.OnClickHint", "tap Window_CW.Btn_CWCancel");
        var tip = Window<Window_ShowTip>();
        Assert.Equal("给我们一个好评即可获得本关提示，去评价吗？", Window<Window_CW>().m_CWContent.text);
        Assert.True(On(tip.m_contentText));
        // Saying yes opens AppraiseUrl and unlocks the hint with no rewarded ad.
        Play("tap Window_ShowTip.OnClickHint", "tap Window_CW.Btn_CWYes");
        Assert.Contains("OpenURL: " + AppConst.AppraiseUrl, Output);
        Assert.False(On(tip.m_contentText));
        Assert.DoesNotContain("Ad: reward", Output);
    }

    [Fact]
    public void Dialogs_TextsButtonsAndCallbacks()
    {
        Start<Mission2>();
        // The dialogs are opened straight from WindowManager, so each Show method can be checked
        // without going through a button.
        var cw = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
        cw.ShowConnectionFailed();
        Assert.Equal("无法连接到商店，购买未能完成，请检查网络后重试。", cw.m_CWContent.text);
        Assert.True(cw.m_CWOkGo.activeSelf && !cw.m_CWYNGo.activeSelf);
        int cancels = 0;
        // ShowADConfirm switches the dialog to the yes/no layout. Its callback runs on Cancel.
        cw.ShowADConfirm(() => cancels++);
        Assert.Equal("观看一段广告即可获得本关提示，要看吗？", cw.m_CWContent.text);
        Assert.True(cw.m_CWYNGo.activeSelf && !cw.m_CWOkGo.activeSelf);
        Play("tap Window_CW.Btn_CWCancel");
        Assert.Equal(1, cancels);
        // With the ad watched, Yes sets IsGetTip and closes the dialog without running the cancel
        // callback, so the count stays at 1.
        AdManager.Instance.m_RewardWatched = true;
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowADConfirm(() => cancels++);
        Play("tap Window_CW.Btn_CWYes");
        Assert.True(GameDataManager.IsGetTip && cancels == 1 && !IsOpen<Window_CW>());
    }

    [Fact]
    public void Dialogs_CongratulationCallbacksOnce_ClearedByNextDialog()
    {
        Start<Mission2>();
        int done = 0;
        var cw = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
        cw.ShowCongratulation(() => done++);
        Assert.Equal("恭喜", cw.m_CWTitleText.text);
        Assert.Equal("返回主页", cw.m_CWYesText.text);
        // Yes runs the congratulation callback once and goes to the start screen.
        Play("tap Window_CW.Btn_CWYes");
        Assert.True(done == 1 && IsOpen<Window_Start>());
        Play("tap Window_Start.Btn_MissionClick 0");
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowCongratulation(() => done++);
        // Cancel runs the callback as well, so the count reaches 2.
        Play("tap Window_CW.Btn_CWCancel");
        Assert.Equal(2, done);
        Play("tap Window_Start.Btn_MissionClick 0");
        cw.Open();
        cw.ShowCongratulation(() => done++);
        // ShowAdNotReady(null) replaces the congratulation callback. Yes then leaves the count at
        // 2 and the mission that was loaded stays loaded.
        cw.ShowAdNotReady(null);
        Play("tap Window_CW.Btn_CWYes");
        Assert.True(done == 2 && MissionManager.Instance.m_MissionNow != null);
    }

    [Fact]
    public void Result_SuccessUnlocksLogsSpins_FailureLogs_Buttons()
    {
        // Mission29's win opens the result screen 1.1 seconds after the tap.
        Start<Mission29>();
        Play("tap Mission29.Btn_ManClick", "wait 1.1");
        AssertSuccess();
        var result = Window<Window_Result>();
        // The win stores Mission30 under "UnLockMission" and Output logs a FinishLevel line.
        Assert.Equal((int)MissionName.Mission30, PlayerPrefs.GetInt("UnLockMission"));
        Assert.Contains("ASCSDK FinishLevel 18", Output);
        var angle = result.m_SuccessTrans.rotation;
        // m_SuccessTrans turns over the next half second, and Get Hint opens the hint window on
        // top of the result screen.
        Play("wait 0.5", "tap Window_Result.Btn_GetHint");
        Assert.NotEqual(angle, result.m_SuccessTrans.rotation);
        Assert.True(IsOpen<Window_ShowTip>());
        // Next loads Mission30 after the 2-second wait.
        Play("tap Window_Result.Btn_Next", "wait 2");
        Assert.Equal(MissionName.Mission30, MissionManager.Instance.m_MissionNow.m_MissionName);
        // Slot 8 loads Mission29 again. A target tap there fails the level and Output logs a
        // FailLevel line.
        Play("tap Window_Common.Btn_BackToStart", "tap Window_Start.Btn_MissionClick 8", "wait 2", "tap Mission29.Btn_TargerClick 0", "wait 1.5");
        AssertFailure();
        Assert.Contains("ASCSDK FailLevel 18", Output);
        Play("tap Window_Result.Btn_Home");
        Assert.True(IsOpen<Window_Start>() && !IsOpen<Window_Result>());
        // Winning, tapping through Window_Cry and pressing Over lands on start page "3/4" with
        // Window_AdRemove opened.
        Play("tap Window_Start.Btn_MissionClick 8", "wait 2", "tap Mission29.Btn_ManClick", "wait 1.1", "tap Window_Cry.Btn_BgClick", "tap Window_Result.Btn_Over");
        Assert.Equal("3/4", Window<Window_Start>().m_PageText.text);
        Assert.True(IsOpen<Window_AdRemove>());
    }

    [Fact]
    public void Result_LastLevel_NoOverImage_NextGoesToStart()
    {
        Start<Mission40>();
        Play("touch 100 500 500 500", "untouch", "wait 0.3");
        AssertSuccess();
        // On Mission40 the result screen hides the Over image, and "UnLockMission" stays at
        // Mission40.
        Assert.False(On(Window<Window_Result>().m_OverImage));
        Assert.Equal((int)MissionName.Mission40, PlayerPrefs.GetInt("UnLockMission"));
        // With no level after Mission40, Next goes to the start screen.
        Play("tap Window_Result.Btn_Next");
        Assert.True(IsOpen<Window_Start>());
    }

    [Fact]
    public void WakeWindows_GirlSleepFadesToFailure_TapSkips()
    {
        Start<Mission20>();
        // Window_GirlSleep opens 2.5 seconds after the man is tapped.
        Play("tap Mission20.Btn_ManClick", "wait 2.5");
        var sleep = Window<Window_GirlSleep>();
        Assert.True(IsOpen<Window_GirlSleep>());
        // At 1.9 seconds the background is not yet black and no result has opened. By 2.1 seconds
        // the window has closed on black and the failed result is up.
        Play("wait 1.9");
        Assert.NotEqual(Color.black, sleep.m_Bg.color);
        Assert.False(IsOpen<Window_Result>());
        Play("wait 0.2");
        Assert.False(IsOpen<Window_GirlSleep>());
        Assert.Equal(Color.black, sleep.m_Bg.color);
        Assert.True(Window<Window_Result>().m_FailedGo.activeSelf);
        Restart<Mission20>();
        // A tap on the background skips the fade and opens the failed result at once.
        Play("tap Mission20.Btn_ManClick", "wait 2.5", "tap Window_GirlSleep.Btn_BgClick");
        Assert.True(IsOpen<Window_Result>() && Window<Window_Result>().m_FailedGo.activeSelf);
    }

    [Fact]
    public void Pause_InLevelStopsTime_CloseRestarts_NoneOnStartScreen()
    {
        Start<Mission29>();
        // While the game is paused, two seconds pass without Window_Cry opening, and the clue ad
        // is shown.
        Play("tap Mission29.Btn_ManClick", "pause", "wait 2");
        Assert.True(IsOpen<Window_Pause>() && !IsOpen<Window_Cry>() && AdManager.Instance.m_ClueShown);
        // Closing the pause window shows the banner again, hides the clue ad, and lets the level's
        // outcome finish 1.1 seconds later.
        Play("resume", "tap Window_Pause.Close");
        Assert.True(AdManager.Instance.m_BannerShown && !AdManager.Instance.m_ClueShown);
        Play("wait 1.1");
        Assert.True(IsOpen<Window_Cry>());
        // Pausing on the start screen opens no pause window.
        Play("tap Window_Common.Btn_BackToStart", "pause");
        Assert.False(IsOpen<Window_Pause>());
    }

    [Fact]
    public void Bag_PickUpSelectUnselectUse()
    {
        Start<Mission3>();
        var bag = Window<Window_Bag>();
        // The picked-up egg appears in slot 0 with the level's own egg sprite.
        Play("tap Mission3.Btn_OpenQuilt", "tap Mission3.Btn_GetEgg");
        Assert.True(bag.m_ItemImages[0].enabled);
        Assert.Equal(Level<Mission3>().m_EggSprite, bag.m_ItemImages[0].sprite);
        // Tapping the same slot selects the item, and a second tap clears the selection.
        Play("tap Window_Bag.Btn_ItemClick 0");
        Assert.True(bag.m_SelectImages[0].enabled);
        Play("tap Window_Bag.Btn_ItemClick 0");
        Assert.False(bag.m_SelectImages[0].enabled);
        // Using the selected egg on the man removes it and clears both slot images.
        Play("tap Window_Bag.Btn_ItemClick 0", "tap Mission3.Btn_ManClick");
        Assert.False(bag.m_ItemImages[0].enabled || bag.m_SelectImages[0].enabled);
    }

    [Fact]
    public void Bag_BagPopItemOpensItsPopup_UnlessDeleted()
    {
        // Builds a BagPopBase for M4Bible under the level, so a bag tap on that item finds it and
        // opens it.
        var level = Start<Mission4>();
        var go = new GameObject("BiblePop");
        go.transform.SetParent(level.transform, false);
        go.SetActive(false);
        var pop = go.AddComponent<BagPopBase>();
        pop.m_ItemName = "M4Bible";
        Play("tap Mission4.Btn_GetBible", "tap Window_Bag.Btn_ItemClick 0");
        Assert.True(go.activeSelf);
        // Once closed and marked m_IsDelete, the popup no longer opens. The taps then only select
        // the item.
        pop.Close();
        pop.m_IsDelete = true;
        Play("tap Window_Bag.Btn_ItemClick 0", "tap Window_Bag.Btn_ItemClick 0");
        Assert.True(Window<Window_Bag>().IsSelect("M4Bible") && !go.activeSelf);
    }

    [Fact]
    public void Bag_OperationTradesOnlyWithNeededItem_AndChangesImages()
    {
        var level = Start<Mission3>();
        var bag = Window<Window_Bag>();
        // "op" is the test operation: it needs B selected, gives C, deletes A and B, fades m_Flag
        // and turns off its raycast target.
        var trade = "op need=B get=C delete=A,B hide=Mission3.m_Flag rayfalse=Mission3.m_Flag";
        // With A selected the operation is refused, and the bag keeps both items.
        Play("op get=A,B", "tap Window_Bag.Btn_ItemClick 0", trade);
        Assert.Equal(2, bag.m_Items.Count);
        // With B selected, the trade leaves C alone, already selected. After one second m_Flag's
        // alpha is 0 and its raycast is off.
        Play("tap Window_Bag.Btn_ItemClick 1", trade, "wait 1");
        Assert.Equal("C", Assert.Single(bag.m_Items).m_ItemName);
        Assert.True(bag.m_SelectImages[0].enabled);
        Assert.Equal(0, level.m_Flag.color.a);
        Assert.False(level.m_Flag.raycastTarget);
    }
}
