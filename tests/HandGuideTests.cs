/*
 * Opens UICtrlGuide directly for each guide type and checks its timers, buttons, hand animations
 * and host calls. Show sets User.Instance.GuideType and then opens the UI with a position, the
 * type and a flag. Later Show calls change the guide the test already holds, so one instance is
 * reused. Guide types above 100 act as hand guides with their own close timers, while lower types
 * keep their place against them. The last test checks UICtrlGestureGuidance showing and hiding
 * hands by type.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HandGuideTests
{
    private static UICtrlGuide Show(ENGuideType type, bool param = false)
    {
        User.Instance.GuideType = type;
        // The array carries the guide's position, its type and the flag that some types use, such
        // as the piggy toast or the red packet dialog.
        return UIManager.Instance.OpenUI<UICtrlGuide>(new object[] { new Vector3(100, 200, 0), type, param });
    }

    [Fact]
    public void HandGuidesAbove100RunTheirOwnTimersAndTellTheHostWhenTheyClose()
    {
        TestGame.Start();
        UICtrlGuide guide = Show(ENGuideType.en_GetMoneyBtn);
        // The money-button hand stays for about 8 s: it is still active at 7.9 s and gone by 8.1
        // s.
        TestGame.Run("wait 7.9");
        Assert.True(guide.gameObject.activeSelf);
        TestGame.Run("wait 0.2");
        Assert.False(guide.gameObject.activeSelf);
        Assert.Equal(ENGuideType.enNone, User.Instance.GuideType);
        Assert.Contains("onHideHandGuide()", TestGame.Calls);

        guide = Show(ENGuideType.en_Bubble);
        Assert.True(guide.BubbleTips_objs[0].activeSelf);
        Assert.Contains("onBubbleGuideTipShow()", TestGame.Calls);
        // A tap on the full-screen background closes the bubble guide within about a second.
        guide.FullBG_btn.onClick.Invoke();
        TestGame.Run("wait 1.1");
        Assert.False(guide.gameObject.activeSelf);
        Assert.Contains("onHideBubbleGuide()", TestGame.Calls);
        // The bubble flag reads false after this close.
        Assert.False(User.Instance.GetBubbleGuideSymbol);

        // A guide_duration of 2 from the host keeps the quick-coin hand up until between 3.9 and
        // 4.1 s.
        TestGame.Run("send OnSendQuickCoinEnterInfoEvent {\"guide_duration\": 2}");
        guide = Show(ENGuideType.en_QuickCoin);
        TestGame.Run("wait 3.9");
        Assert.True(guide.gameObject.activeSelf);
        TestGame.Run("wait 0.2");
        Assert.False(guide.gameObject.activeSelf);

        bool? layer = null;
        EventDispatcher.AddListener<bool>(GlobalEventsName.Events_OnGoldCardChangeLayer, up => layer = up);
        guide = Show(ENGuideType.en_GoldCard);
        // The gold-card hand does not time out within 5 s. Only the entry click closes it, and
        // that click sends false on the layer event.
        TestGame.Run("wait 5");
        Assert.True(guide.gameObject.activeSelf);
        EventDispatcher.Notify(GlobalEventsName.Events_OnClickGoldCardEntry);
        TestGame.Run("wait 1.1");
        Assert.False(guide.gameObject.activeSelf);
        Assert.Contains("onClickGoldCardEnter()", TestGame.Calls);
        Assert.False(layer);
    }

    [Fact]
    public void InGameGuidesShowTheirHandsAndAPiggyGuideWaitsBeforeATapCounts()
    {
        TestGame.Start();
        UICtrlGuide guide = Show(ENGuideType.enDailyMission);
        Assert.True(guide.HandGroupAnis[3].gameObject.activeSelf);
        // A click leaves the daily mission button non-interactable.
        guide.DailyMissionBtn.onClick.Invoke();
        Assert.False(guide.DailyMissionBtn.interactable);
        // Showing another type reuses the same guide and swaps hand 3 for hand 2.
        Show(ENGuideType.enGetMoney);
        Assert.True(guide.HandGroupAnis[2].gameObject.activeSelf);
        Assert.False(guide.HandGroupAnis[3].gameObject.activeSelf);

        Show(ENGuideType.enPiggy, true);
        Assert.True(guide.PiggyGroupCoinToast_obj.activeSelf);
        // The piggy guide ignores a background tap during its first second.
        guide.FullBG_btn.onClick.Invoke();
        Assert.True(guide.gameObject.activeSelf);
        TestGame.Run("wait 1");
        guide.FullBG_btn.onClick.Invoke();
        Assert.False(guide.gameObject.activeSelf);
        Assert.Equal(ENGuideType.enNone, User.Instance.GuideType);
    }

    [Fact]
    public void AGuideBelow100KeepsItsPlaceAgainstAHandGuideAndAHandGuideGivesWay()
    {
        TestGame.Start();
        UICtrlGuide guide = Show(ENGuideType.enDailyMission);
        // Opened without Show, so the user's guide type stays enDailyMission and the hand guide
        // must not replace it.
        UIManager.Instance.OpenUI<UICtrlGuide>(new object[] { Vector3.zero, ENGuideType.en_GetMoneyBtn, false });
        Assert.True(guide.HandGroupAnis[3].gameObject.activeSelf);
        // 8.5 s passes the hand guide's timer, yet the daily mission guide stays open.
        TestGame.Run("wait 8.5");
        Assert.True(guide.gameObject.activeSelf);

        guide.CloseGuide();
        TestGame.Run("wait 1.1");
        guide = Show(ENGuideType.en_GetMoneyBtn);
        // A lower guide replaces a hand guide: the red packet dialog shows, and the hand timer no
        // longer closes the guide or calls onHideHandGuide.
        Show(ENGuideType.enRedPacket, true);
        TestGame.Run("wait 8.5");
        Assert.True(guide.gameObject.activeSelf);
        Assert.True(guide.RedPacketRightDialog_obj.activeSelf);
        Assert.DoesNotContain("onHideHandGuide()", TestGame.Calls);
    }

    [Fact]
    public void GestureGuidanceHandsShowTimeOutAndHideOnTheirCheck()
    {
        TestGame.Start();
        UICtrlGestureGuidance gestures = UIManager.Instance.OpenUI<UICtrlGestureGuidance>();

        // Type 1 with a duration of 2 hides by itself after 2 s and reports False.
        gestures.ShowHand(new Vector3(10, 20, 0), new ShowGestureGuidanceEventData(1, 2, true));
        Assert.Contains("onShowGestureGuidanceSuccess(1)", TestGame.Calls);
        Assert.Contains("GestureGuidance(Clone)/Hand image gesture_hand", Engine.ScreenDump());
        TestGame.Run("wait 2.1");
        Assert.Contains("onHideGestureGuidance(False)", TestGame.Calls);
        Assert.DoesNotContain("gesture_hand", Engine.ScreenDump());

        gestures.ShowHand(Vector3.zero, new ShowGestureGuidanceEventData(2, 60, false));
        // A check event for the shown type hides the hand at once and reports True.
        EventDispatcher.Notify<int>(GlobalEventsName.Events_OnGestureGuidanceCheck, 2);
        Assert.Contains("onHideGestureGuidance(True)", TestGame.Calls);
        Assert.DoesNotContain("gesture_hand", Engine.ScreenDump());

        gestures.ShowHand(Vector3.zero, new ShowGestureGuidanceEventData(3, 60, false));
        // HideHand removes the hand without a host call, so the hide count stays at 2.
        gestures.HideHand(3);
        Assert.DoesNotContain("gesture_hand", Engine.ScreenDump());
        Assert.Equal(2, TestGame.Calls.Count(c => c.StartsWith("onHideGestureGuidance")));

        gestures.ShowHand(Vector3.zero, new ShowGestureGuidanceEventData(4, 60, false));
        UIManager.Instance.CloseUI<UICtrlGestureGuidance>();
        // While the UI is closed a check event is ignored. After reopening, the same check for
        // type 4 still reports, so the shown type survives the close.
        EventDispatcher.Notify<int>(GlobalEventsName.Events_OnGestureGuidanceCheck, 4);
        Assert.Equal(2, TestGame.Calls.Count(c => c.StartsWith("onHideGestureGuidance")));
        UIManager.Instance.OpenUI<UICtrlGestureGuidance>();
        EventDispatcher.Notify<int>(GlobalEventsName.Events_OnGestureGuidanceCheck, 4);
        Assert.Equal(3, TestGame.Calls.Count(c => c.StartsWith("onHideGestureGuidance")));
    }
}
