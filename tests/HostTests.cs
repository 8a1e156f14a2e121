/*
 * Checks how the game and its Android host talk to each other. Messages go in as send commands to
 * TestGame.Run, outgoing calls are read from TestGame.Calls, and AndroidJavaClass.Answers holds
 * the host's fixed replies. The tests cover the sound config and settings row, UI positions passed
 * by the main panel and loop-sound stops. They also cover each host message raising its event,
 * crash reports, PlayerPrefs persistence and every AndroidManager call. Reflection drives two
 * tests: Listen builds a listener of each expected value's runtime type, and the last test calls
 * every public static AndroidManager method with default arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void TheHostsSoundConfigSetsTheVolumeAndTheSettingsRowTogglesIt()
    {
        TestGame.Start();
        // Every AudioSource on AudioRoot/Sound must follow the host's config.
        AudioSource[] sources = GameObject.Find("Launch").transform.Find("AudioRoot/Sound").GetComponents<AudioSource>();
        TestGame.Run("send OnGetSoundConfigEvent {\"game_sound_status\": false}");
        Assert.All(sources, s => Assert.Equal(0f, s.volume));

        GameObject row = GameObject.Instantiate(ResourceManager.Instance.LoadAsset<GameObject>(GlobalResPath.UICtrlSoundSwitchPath));
        UICtrlSoundSwitch soundSwitch = row.GetComponent<UICtrlSoundSwitch>();
        // Initialised as off for the game sound, so the title and the closed state can be checked
        // before the click.
        soundSwitch.OnInitSoundData(ENSoundType.enGameSound, false);
        Assert.Equal("游戏音效", soundSwitch.Title.text);
        Assert.False(soundSwitch.Open.activeSelf);

        // A click flips the row to open, restores volume 1 and reports sound type 1 with the new
        // state to the host.
        soundSwitch.Switch.onClick.Invoke();

        Assert.True(soundSwitch.Open.activeSelf);
        Assert.All(sources, s => Assert.Equal(1f, s.volume));
        Assert.Contains("onSoundConfigClick(1, True)", TestGame.Calls);
        // enShock is reported to the host as type 2.
        soundSwitch.OnInitSoundData(ENSoundType.enShock, true);
        soundSwitch.Switch.onClick.Invoke();
        Assert.Contains("onSoundConfigClick(2, True)", TestGame.Calls);
    }

    [Fact]
    public void TheMainPanelsCallsSetWhereCoinsFlyGiveTheBoardsUIPointsAndStopEachLoopSoundOnce()
    {
        TestGame.Start();
        // Passes the main panel's seven UI positions; the coin flight and board positions asserted
        // below depend on them.
        LevelManager.Instance.OnReceiveSliderRectPos(Vector3.zero, new Vector3(0, -2, 0), new Vector3(3, 6, 0), Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(1, 0, 0));
        TestGame.Run("send OnShowCollectAnimEvent {\"type\": 1, \"totalCoin\": 5}", "wait 0.5");
        // At 0.5 s the coin sprite sits at (1.50, 2.00), the midpoint of the second and third
        // points, (0, -2) and (3, 6).
        Assert.Contains("FlyCoin(Clone)/Icon sprite fly_coin at (1.50, 2.00)", Engine.ScreenDump());

        RectTransform root = (RectTransform)GameObject.Find("UIRoot").transform;
        Assert.Equal(new Vector3(1, 4.68f, 0), LevelManager.Instance.Map.GetMapTopUIPos());
        // Compared through ToString, which rounds to two decimals, so tiny float differences do
        // not fail the check.
        Assert.Equal("(-468.00, 384.80, 0.00)", LevelManager.Instance.Map.GetTiledTopUIPos(root).ToString());
        // Tile 11 sits 104 units right of and 104 units below the top position, moving from (-468,
        // 384.8) to (-364, 280.8).
        Assert.Equal("(-364.00, 280.80, 0.00)", LevelManager.Instance.Map.GetTiledUIPos(root, 11).ToString());
        Assert.Equal(new Vector2(640, 760), Utils.GetAndroidScreenPos(new Vector2(100, 200)));

        // Console output is captured to read the audio manager's printed stops, and it is restored
        // before the assertion.
        TextWriter stdout = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        AudioManager.Instance.PlayLoopSound(ENSound.enBomber);
        AudioManager.Instance.PlayLoopSound(ENSound.enBomber);
        // Two plays and three stops. Each play is stopped once and the third stop prints nothing,
        // which gives two lines.
        for (int i = 0; i < 3; i++)
        {
            AudioManager.Instance.StopLoopSound();
        }
        Console.SetOut(stdout);
        Assert.Equal(2, printed.ToString().Split("sound: stop enBomber").Length - 1);
    }

    [Fact]
    public void EveryOtherHostMessageRaisesItsEventWithItsData()
    {
        TestGame.Start();
        // Each row gives a message, its JSON payload (empty for none), the event it raises and the
        // typed value the listener must get. The values 99L, 10 and 1.5f fix the expected types as
        // long, int and float.
        var messages = new (string message, string payload, string evt, object value)[]
        {
            ("OnRefreshCoinValueEvent", "{\"coin_value\": 99}", GlobalEventsName.Events_Receive_RefreshCoinValue, 99L),
            ("OnShowRedPacketRainEvent", "{\"count_down_sec\": 10}", GlobalEventsName.Events_Receive_OnRedPacketRain, 10),
            ("OnShowOrRefreshBonusDogEnterEvent", "{\"today_bonus_value\": 1.5}", GlobalEventsName.Events_Receive_OnBonusDogsEntrance, 1.5f),
            ("OnShowBonusDogCollectAnimEvent", "{\"bonus_dog_progress\": 0.5}", GlobalEventsName.Events_Receive_OnBonusDogsCollectAni, 0.5f),
            ("OnRefreshTaskCountEvent", "{\"task_count\": 4}", GlobalEventsName.Events_Receive_OnRefreshTaskCount, 4),
            ("OnShowLotteryEvent", "", GlobalEventsName.Events_Receive_ShowLotteryState, true),
        };
        foreach (var m in messages)
        {
            List<object> got = new List<object>();
            // The listener type comes from the expected value at run time, because a listener with
            // another signature on the same event would throw.
            Listen(m.evt, m.value.GetType(), got);
            TestGame.Run("send " + m.message + " " + m.payload);
            // Exactly one value arrives, and it is equal in both value and type.
            Assert.Equal(new[] { m.value }, got);
        }
        string text = null;
        int bubble = 0;
        // The bubble event carries two values, so it gets its own two-argument listener.
        EventDispatcher.AddListener<string, int>(GlobalEventsName.Events_Receive_OnAddBubbleEvent, (t, v) => { text = t; bubble = v; });
        TestGame.Run("send OnAddBubbleEvent {\"text\": \"+8\", \"value\": 8}");
        Assert.Equal(("+8", 8), (text, bubble));

        // These rows only check that each event is raised once; the payload contents are not read.
        var plain = new (string message, string payload, string evt)[]
        {
            ("OnShowCashRedPacketEnterEvent", "{}", GlobalEventsName.Events_Receive_CashRedPacket),
            ("OnShowOrRefreshNewUserWelfareEvent", "{}", GlobalEventsName.Events_Receive_NewUserWelfare),
            ("OnHideBonusDogEnterEvent", "", GlobalEventsName.Events_Receive_OnHideBonusDogsEntrance),
            ("OnShowUpgradeRedPacketAnimEvent", "{\"red_packet_count\": 2}", GlobalEventsName.Events_Receive_OnReceiveUpgradeRedPacket),
            ("OnCoinCardCountChangeEvent", "{\"coin_card_count\": 2}", GlobalEventsName.Events_Receive_OnCoinCardCountChangeEvent),
            ("OnShowFloatTreasureBoxEvent", "", GlobalEventsName.Events_Receive_ShowFloatTreasureBox),
            ("OnRemoveNewUserWelfareEvent", "", GlobalEventsName.Events_Receive_RemoveNewUserWelfare),
            ("OnShowAdTaskEnterEvent", "", GlobalEventsName.Events_Receive_OnReceiveCoinBtnShow),
            ("OnRemoveAdTaskEnterEvent", "", GlobalEventsName.Events_Receive_OnReceiveCoinBtnHide),
            ("OnHideRedPacketRainEvent", "", GlobalEventsName.Events_Receive_HideRedPacketRain),
            ("OnShowDailyTaskGuideEvent", "", GlobalEventsName.Events_Receive_ShowDailyTaskGuide),
            ("OnRefreshUpgradeLuckyBagEvent", "{}", GlobalEventsName.Events_Receive_OnLuckyBagEvent),
            ("OnShowWithdrawTipEvent", "{}", GlobalEventsName.Events_Receive_OnShowWithdrawTipEvent),
            ("OnShowMultipleEnterEvent", "{}", GlobalEventsName.Events_Receive_OnMultipleEnterEvent),
            ("OnRefreshRankInfoEvent", "{}", GlobalEventsName.Events_Receive_OnGetRankInfoEvent),
            ("OnRefreshDailyChestEntryEvent", "{}", GlobalEventsName.Events_Receive_OnRefreshDailyChestEvent),
            ("OnRefreshLimitTimePassActivityEnterEvent", "{}", GlobalEventsName.Events_Receive_OnLimitTimeActivityEvent),
            ("OnShowStorageCoinBubbleEvent", "{\"totalCoin\": 5}", GlobalEventsName.Events_Receive_OnShowStorageCoinBubbleEvent),
            ("OnShowCollectStorageCoinAnimEvent", "{\"addCoin\": 5}", GlobalEventsName.Events_Receive_OnShowCollectStorageCoinAnimEventData),
            ("OnHideCoinBubbleGuideEvent", "", GlobalEventsName.Events_Receive_OnReceiveAndroidBackCloseBubbleGuide),
            ("OnShowGestureGuidanceEvent", "{\"type\": 1, \"duration\": 3}", GlobalEventsName.Events_Receive_OnShowGestureGuidanceEvent),
            ("OnHideGestureGuidanceEvent", "{\"type\": 1}", GlobalEventsName.Events_Receive_OnHideGestureGuidanceEvent),
            ("OnSendQuickCoinEnterInfoEvent", "{\"guide_duration\": 3}", GlobalEventsName.Events_Receive_OnSendQuickCoinEnterInfoEvent),
            ("OnShowQuickCoinRewardAnimEvent", "{\"reward_value\": 3}", GlobalEventsName.Events_Receive_OnShowQuickCoinRewardAnimEvent),
            ("OnSetIngotsValueEvent", "", GlobalEventsName.Events_Receive_OnSetIngotsValue),
            ("OnShowStorageRewardGuideEvent", "", GlobalEventsName.Events_Receive_OnShowStorageRewardGuide),
            ("OnShowIngotsWithdrawGuideEvent", "", GlobalEventsName.Events_Receive_OnShowIngotsWithdrawGuideEvent),
            ("OnRefreshChipEnterEvent", "{\"visible\": true}", GlobalEventsName.Events_Receive_OnRefreshChipEnterEvent),
            ("OnShowChipsRewardAnimEvent", "{\"reward_info\": \"x\"}", GlobalEventsName.Events_Receive_OnShowChipsRewardAnimEvent),
            ("OnSetGameSoundEnableEvent", "{\"enable\": true}", GlobalEventsName.Events_Receive_OnSetGameSoundEnableEvent),
            ("OnRefreshGoldCardEnterEvent", "{\"last_seconds\": 9}", GlobalEventsName.Events_Receive_OnRefreshGoldCardEnterEvent),
            ("OnShowGoldCardGuideEvent", "", GlobalEventsName.Events_Receive_OnShowGoldCardGuideEvent),
            ("OnRefreshCheckInEnterEvent", "{\"content\": \"x\"}", GlobalEventsName.Events_Receive_OnRefreshCheckInEnterEvent),
            ("OnSetUserLevelEvent", "{\"level\": 3}", GlobalEventsName.Events_Receive_OnSetUserLevelEvent),
            ("OnShowHandGuideEvent", "{\"show_type\": 2}", GlobalEventsName.Events_Receive_OnShowHandGuide),
        };
        foreach (var m in plain)
        {
            int raised = 0;
            EventDispatcher.AddListener(m.evt, () => raised++);
            TestGame.Run("send " + m.message + " " + m.payload);
            // The message name is the failure text, so a failing row names itself.
            Assert.True(raised == 1, m.message);
        }
        // Two rows also change user state: the level 3 is stored, and show_type 2 sets the bubble
        // guide.
        Assert.Equal(3, User.Instance.SetUserLevelEventData.level);
        Assert.Equal(ENGuideType.en_Bubble, User.Instance.GuideType);
        // None of the messages may trigger a crash report.
        Assert.DoesNotContain(TestGame.Calls, c => c.StartsWith("onUnityCrash"));
    }

    private static void Listen(string evt, Type type, List<object> got)
    {
        // Finds the generic overload by its two parameters, since the non-generic one takes three,
        // then closes it over type.
        typeof(HostTests).GetMethod(nameof(Listen), BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(string), typeof(List<object>) })
            .MakeGenericMethod(type).Invoke(null, new object[] { evt, got });
    }

    private static void Listen<T>(string evt, List<object> got)
    {
        // Each value is boxed into got, so the comparison is against object values.
        EventDispatcher.AddListener<T>(evt, value => got.Add(value));
    }

    [Fact]
    public void AnErrorInTheGameIsReportedToTheHost()
    {
        TestGame.Start();

        // oops is not valid JSON, so reading the payload throws.
        TestGame.Run("send OnRefreshCoinValueEvent {\"coin_value\": oops}");

        string crash = TestGame.Calls.Single(c => c.StartsWith("onUnityCrash("));
        Assert.StartsWith("onUnityCrash(condition:JsonReaderException: ", crash);
        Assert.Contains(" stacktrace:", crash);
        // No comma may appear after the prefix.
        Assert.DoesNotContain(",", crash.Substring("onUnityCrash(".Length));
    }

    [Fact]
    public void ProgressAndGuideFlagsStayInPlayerPrefsAcrossStartsUntilCleared()
    {
        TestGame.Start();
        User.Instance.MaxLevel = 4;
        User.Instance.AllScore = 1234;
        User.Instance.SetShowEffectGuide(ENBlockerType.enSquare, 1);
        // The values are set and the game is ended before a restart that keeps the prefs.
        User.Instance.OnShowEffectGuide(ENBlockerType.enSquare);
        User.Instance.OnGameEnd();

        TestGame.Start(keepPrefs: true);
        Assert.Equal(4, User.Instance.MaxLevel);
        Assert.Equal(1234, User.Instance.AllScore);
        Assert.Equal(1, User.Instance.GetShowEffectGuide(ENBlockerType.enSquare));
        // The stored level 4 reaches the host at start.
        Assert.Contains("getStarTargetScoreValueList(4)", TestGame.Calls);

        // After clearing, a restart falls back to level 1, score 0 and an unshown square guide.
        User.Instance.ClearPlayerPrefs();
        TestGame.Start(keepPrefs: true);
        Assert.Equal(1, User.Instance.MaxLevel);
        Assert.Equal(0, User.Instance.AllScore);
        Assert.Equal(0, User.Instance.GetShowEffectGuide(ENBlockerType.enSquare));
    }

    [Fact]
    public void TheAdTokenComesFromTheNativeLibrary()
    {
        // GetToken is expected to return false here.
        Assert.False(ADTokenData.GetToken("token"));
    }

    [Fact]
    public void EveryAndroidManagerCallReachesTheHostAndGettersReturnItsAnswer()
    {
        TestGame.Start(status: null);
        foreach (MethodInfo method in typeof(AndroidManager).GetMethods(BindingFlags.Public | BindingFlags.Static))
        {
            int before = TestGame.Calls.Count;
            // Each parameter gets its default: zero for value types and null otherwise.
            object[] args = method.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();

            object result = method.Invoke(null, args);

            // Every method must make exactly one host call.
            Assert.Equal(before + 1, TestGame.Calls.Count);
            // The host call's name is the text before the parenthesis, and its fixed answer is
            // looked up by that name.
            string name = TestGame.Calls.Last().Split('(')[0];
            JToken answer = AndroidJavaClass.Answers[name];
            if (method.ReturnType != typeof(void))
            {
                // No answer means the return type's default. A string method with a non-string
                // answer gets that answer as compact JSON text. Otherwise the answer is converted
                // to the return type.
                object expected = answer == null ? (method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null)
                    : method.ReturnType == typeof(string) && answer.Type != JTokenType.String ? answer.ToString(Newtonsoft.Json.Formatting.None) : answer.ToObject(method.ReturnType);
                Assert.Equal(expected, result);
            }
        }
        // With default arguments, upgradeLevel is called with two zeros.
        Assert.Contains("upgradeLevel(0, 0)", TestGame.Calls);
        Assert.Contains("gotoBonusDog()", TestGame.Calls);
    }
}
