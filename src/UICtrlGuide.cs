/*
 * Runs the on-screen tutorial overlay: it dims the screen, places an animated hand over a target
 * point and shows hints for one guide type at a time. ShowUI reads the arguments, and ShowGuide
 * resets the shared widgets and sends the call to the handler for that type. Guides that time
 * themselves (get-money button, quick coin, gold card and bubble) run small state machines that
 * Tick advances every frame with Time.deltaTime. The other guides wait for a click or a dispatcher
 * event, then CloseGuide or a check handler runs. Every path ends in DestroyUI, and most paths
 * also reset User.Instance.GuideType to enNone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICtrlGuide : UICtrlBase
{
	/// <summary>
	/// The guide type now on screen. ShowUI compares it with the incoming type, and CloseGuide
	/// switches on it.
	/// </summary>
	private ENGuideType m_curType = ENGuideType.enNone;

	public RectTransform RootRect;

	public GameObject BGRoot_obj;
	public GameObject ReceiveMoneyExtendPanel_obj;
	public GameObject SpecialRoot_obj;

	public RectTransform TopBG_rect;
	public RectTransform BottomBG_rect;
	public RectTransform ReceiveBGTarget_rect;
	public RectTransform DailyMissionBGTarget_rect;

	public Animation BGAni;

	public RectTransform HandRoot_rect;
	/// <summary>
	/// Indexed by guide: 0 red packet, 1 tile, 2 receive money, 3 daily mission. CloseGuide reads
	/// the close clip length from entry 0, so the array needs at least four entries.
	/// </summary>
	public Animation[] HandGroupAnis;

	public GameObject RedPacketLeftDialog_obj;
	public GameObject RedPacketRightDialog_obj;

	public Button ReceiveBtn;
	public Button DailyMissionBtn;

	private const string OPEN_CLIP_NAME = "Anim_UI_HandGuideBlackBG_open";
	private const string CLOSE_CLIP_NAME = "Anim_UI_HandGuideBlackBG_close";

	private const string HAND_OPEN_CLIP_NAME = "Anim_UI_HandGuide_open";
	private const string HAND_CLOSE_CLIP_NAME = "Anim_UI_HandGuide_close";

	/// <summary>
	/// m_switch, m_waitTime and m_timer drive the delayed destroy in DestroyTick for guides closed
	/// by CloseGuide's default branch.
	/// </summary>
	private bool m_switch;
	private float m_waitTime;
	private float m_timer;

	#region 趁엇寧寧콘
	/// <summary>
	/// Seconds that GetMoneyTick lets the get-money-button guide stay in Counting before it closes
	/// the guide.
	/// </summary>
	float GET_MONEY_GUIDE_DIALOG_WAIT_TIME = 8f;

	public enum enGetMoneyGuideState
	{
		None,
		Counting
	}
	enGetMoneyGuideState m_getMoneyCurState;
	private float m_getMoneyTimer;

	public GameObject GetMoneyRoot_obj;
	public GameObject FullBG_obj;
	#endregion

	#region 然茄깨댔丹寧寧콘
	public GameObject BubbleRoot_obj;
	public Animation Bubble_ani;
	/// <summary>
	/// Needs at least three entries. ChangeBubbleState toggles indices 0 to 2.
	/// </summary>
	public List<GameObject> BubbleTips_objs;
	public Animation BubbleTip_ani;

	/// <summary>
	/// Defaults, overwritten in OnBubbleGuide from User.Instance.BubbleGuideInfoData before the
	/// state machine starts.
	/// </summary>
	float m_bubbleTipTime = 15f;
	float m_bubbleDeadLineTime = 20f;
	bool m_tipTxtSwitch = true;
	int m_guideTipTxtIndex = 1;

	public enum enBubbleGuideState
	{
		None,
		FirstLaunch,
		Start,
		Doing,
		ShowingTips,
		Closing
	}

	enBubbleGuideState m_bubbleCurState;
	float m_bubbleTimer;
	/// <summary>
	/// Seconds the hand takes to slide from the tile position to the bubble target in the Start
	/// state.
	/// </summary>
	float BUBBLE_GUIDE_HAND_MOVE_TIME = 0.5f;
	Vector3 m_bubbleTarPos;
	Vector3 m_uiOriPos = Vector3.zero;
	public Button FullBG_btn;
	float m_bubbleCloseAniLength;
	#endregion

	#region 왕썹코휭NUB寧寧콘
	public enum QuickCoinState
	{
		Stop,
		Opening,
		CountingDown,
		Closing
	}

	public GameObject QuickCoin_obj;
	public Animation QuickCoinHand_ani;
	QuickCoinState m_quickCoinState;
	float m_quickCoinTimer;
	float m_quickOpenClipLength;
	float m_quickCloseClipLength;
	/// <summary>
	/// Copied from guide_duration in OnQuickCoinGuide. It sets how long the hand holds before its
	/// close clip plays.
	/// </summary>
	float m_quickCountDownWaitTime;
	#endregion

	#region 黍의엇寧寧콘
	public GameObject PiggyGroup_obj;
	public GameObject GetMoneyIngotsGroup_obj;
	public RectTransform PiggyGroup_rect;
	public RectTransform GetMoneyIngotsGroup_rect;
	public GameObject PiggyGroupIgnotToast_obj;
	public GameObject PiggyGroupCoinToast_obj;
	#endregion

	#region 쾨쵱엇寧寧콘
	public Animation GoldCard_ani;

	public enum GoldCardState
	{
		None,
		Opening,
		Wait,
		Closing
	}

	GoldCardState m_goldCardState;
	float m_goldCardOpenClipLength;
	float m_goldCardCloseClipLength;
	float m_goldCardTimer;
	#endregion

	/// <summary>
	/// Expects args[0] as a Vector3 target, args[1] as an ENGuideType and args[2] as a bool flag.
	/// Any other shape fails at the casts.
	/// </summary>
	public override void ShowUI(params object[] args)
	{
		base.ShowUI(args);

		int curType = (int)m_curType;
		if (curType >= 0)
		{
			int nextType = (int)args[1];

			// When the current type number is below 100 and the new one is above 100, the request
			// is dropped and the current guide stays. A value of exactly 100 on either side
			// matches neither branch.
			if (curType < 100 && nextType > 100)
			{
				return;
			}
			else if (curType > 100 && nextType < 100)
			{
				// Going from a type above 100 to one below 100 stops the bubble and get-money
				// state machines. Without this, their ticks could later call CloseGuide and close
				// the new guide.
				if (m_bubbleCurState != enBubbleGuideState.None)
				{
					ChangeBubbleState(enBubbleGuideState.None);
				}
				if (m_getMoneyCurState != enGetMoneyGuideState.None)
				{
					ChangeGetMoneyState(enGetMoneyGuideState.None);
				}
			}
		}

		m_curType = (ENGuideType)args[1];
		ShowGuide((Vector3)args[0], (ENGuideType)args[1], (bool)args[2]);
	}

	#region Event
	protected override void AddEvents()
	{
		ReceiveBtn.onClick.AddListener(OnClickReceiveBtn);
		DailyMissionBtn.onClick.AddListener(OnClickDailyMissionGuideBtn);
		// One button carries three listeners, and each checks the guide type and its own state
		// before acting. RemoveEvents clears them all with RemoveAllListeners.
		FullBG_btn.onClick.AddListener(OnClickBubbleFullBGBtn);
		FullBG_btn.onClick.AddListener(OnClickPiggyStateFullBG);
		FullBG_btn.onClick.AddListener(OnClickGoldCardBGBtn);
		EventDispatcher.AddListener(GlobalEventsName.Events_CloseGuide, DoClosing);
		EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnReceiveAndroidBackCloseBubbleGuide, DoClosing);
		EventDispatcher.AddListener(GlobalEventsName.Events_OnQuickCoinClicked, DoCloseQuickCoin);
		EventDispatcher.AddListener(GlobalEventsName.Events_OnPiggyGuideCheck, OnPiggyGuideCheck);
		EventDispatcher.AddListener(GlobalEventsName.Events_OnGetMoneyGroupGuideCheck, OnGetMoneyGroupGuideCheck);
		EventDispatcher.AddListener(GlobalEventsName.Events_OnClickGoldCardEntry, OnClickGoldCardEntry);
	}

	/// <summary>
	/// The bubble guide needs its close animation to play first, so it enters Closing and
	/// BubbleGuideTick calls CloseGuide when the clip ends. Every other type closes at once.
	/// </summary>
	private void DoClosing()
	{
		if (User.Instance.GuideType == ENGuideType.en_Bubble)
		{
			ChangeBubbleState(enBubbleGuideState.Closing);
		}
		else
		{
			CloseGuide();
		}
	}

	private void OnClickBubbleFullBGBtn()
	{
		// Only the full-screen FirstLaunch variant of the bubble guide closes on a background tap.
		// The sliding-hand variant ignores the tap.
		if (User.Instance.GuideType == ENGuideType.en_Bubble && m_bubbleCurState == enBubbleGuideState.FirstLaunch)
		{
			BGAni.Play(CLOSE_CLIP_NAME);
			ChangeBubbleState(enBubbleGuideState.Closing);
		}
	}

	private void OnClickGoldCardBGBtn()
	{
		// A tap works only once the open clip has finished (state Wait). While the clip is still
		// opening, the tap does nothing.
		if (User.Instance.GuideType == ENGuideType.en_GoldCard && m_goldCardState == GoldCardState.Wait)
		{
			BGAni.Play(CLOSE_CLIP_NAME);
			ChangeGoldCardState(GoldCardState.Closing);
		}
	}

	protected override void RemoveEvents()
	{
		ReceiveBtn.onClick.RemoveListener(OnClickReceiveBtn);
		DailyMissionBtn.onClick.RemoveListener(OnClickDailyMissionGuideBtn);
		FullBG_btn.onClick.RemoveAllListeners();
		EventDispatcher.RemoveListener(GlobalEventsName.Events_CloseGuide, DoClosing);
		EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnReceiveAndroidBackCloseBubbleGuide, DoClosing);
		EventDispatcher.RemoveListener(GlobalEventsName.Events_OnQuickCoinClicked, DoCloseQuickCoin);
		EventDispatcher.RemoveListener(GlobalEventsName.Events_OnPiggyGuideCheck, OnPiggyGuideCheck);
		EventDispatcher.RemoveListener(GlobalEventsName.Events_OnGetMoneyGroupGuideCheck, OnGetMoneyGroupGuideCheck);
		EventDispatcher.RemoveListener(GlobalEventsName.Events_OnClickGoldCardEntry, OnClickGoldCardEntry);
	}

	public void OnClickGoldCardEntry()
	{
		if (User.Instance.GuideType == ENGuideType.en_GoldCard)
		{
			// The entry tap closes the gold card guide the same way a background tap does, then
			// informs the Android side.
			OnClickGoldCardBGBtn();
			AndroidManager.ClickGoldCardEnter();
		}
	}

	public void OnClickPiggyStateFullBG()
	{
		// GuideAllowSwitch is false for the first m_clickBGWaitTime seconds after a piggy or
		// ingots guide opens. This stops a tap that arrives just after the guide appears from
		// closing it at once.
		if (!User.Instance.GuideAllowSwitch)
		{
			return;
		}

		if (User.Instance.GuideType == ENGuideType.enPiggy)
		{
			EventDispatcher.Notify(GlobalEventsName.Events_OnPiggyGuideCheck);
		}
		if(User.Instance.GuideType == ENGuideType.enGetMoneyIngots)
		{
			EventDispatcher.Notify(GlobalEventsName.Events_OnGetMoneyGroupGuideCheck);
		}
	}

	float m_clickBGWaitTime = 0.8f;
	float m_clickBGTimer;
	bool m_clickBGSwitch;

	/// <summary>
	/// Counts up after OnPiggyGuide or OnGetMoneyIngotsGuide arms m_clickBGSwitch. Once 0.8 s has
	/// passed, it sets GuideAllowSwitch back to true and disarms itself.
	/// </summary>
	private void ClickBGTick()
	{
		if (!m_clickBGSwitch)
		{
			return;
		}
		if (m_clickBGTimer >= m_clickBGWaitTime)
		{
			User.Instance.GuideAllowSwitch = true;
			m_clickBGTimer = 0f;
			m_clickBGSwitch = false;
		}
		m_clickBGTimer += Time.deltaTime;
	}
	#endregion

	#region 寧寧콘닸뇨
	/// <summary>
	/// Resets state shared by all guide types before the handler runs: the destroy timer, the
	/// button interactivity, the extra panels, the red-packet dialogs, the bubble root and every
	/// hand animation. Handlers then turn on only what they need.
	/// </summary>
	private void ShowGuide(Vector3 targetPos, ENGuideType type, bool param)
	{
		m_timer = 0f;
		m_switch = false;

		ReceiveBtn.interactable = true;
		DailyMissionBtn.interactable = true;

		ReceiveMoneyExtendPanel_obj.SetActive(false);
		RedPacketLeftDialog_obj.SetActive(false);
		RedPacketRightDialog_obj.SetActive(false);
		BubbleRoot_obj.SetActive(false);

		for (int i = 0; i < HandGroupAnis.Length; i++)
		{
			HandGroupAnis[i].gameObject.SetActive(false);
		}

		switch (type)
		{
			case ENGuideType.enPiggy:
				OnPiggyGuide(targetPos, param);
				break;
			case ENGuideType.enGetMoneyIngots:
				OnGetMoneyIngotsGuide(targetPos);
				break;
			case ENGuideType.enDailyMission:
				OnDailyMissionGuide(targetPos);
				break;
			case ENGuideType.enGetMoney:
				OnReceiveMoney(targetPos);
				break;
			case ENGuideType.enRedPacket:
				OnRedPackage(targetPos);
				// For red packets, param picks which dialog is shown. For piggy, it picks the coin
				// or ingot toast. Other types ignore it.
				SetRedPacketDialog(param);
				break;
			case ENGuideType.enLevel:
				OnTiled(targetPos);
				break;
			case ENGuideType.en_GetMoneyBtn:
				OnGetMoneyBtn(targetPos);
				break;
			case ENGuideType.en_Bubble:
				OnBubbleGuide(targetPos);
				break;
			case ENGuideType.en_QuickCoin:
				OnQuickCoinGuide(targetPos);
				break;
			case ENGuideType.en_GoldCard:
				OnGoldCardGuide(targetPos);
				break;
		}
	}

	/// <summary>
	/// Quick coin, get-money button and bubble guides have already finished their own animations,
	/// so they are torn down at once. Every other type plays the close clips and starts
	/// DestroyTick, which destroys the UI after m_waitTime.
	/// </summary>
	public void CloseGuide()
	{
		var type = m_curType;
		switch (type)
		{
			case ENGuideType.en_QuickCoin:
				ChangeQuickCoinState(QuickCoinState.Stop);
				User.Instance.GuideType = ENGuideType.enNone;
				DestroyUI();
				break;
			case ENGuideType.en_GetMoneyBtn:
				ChangeGetMoneyState(enGetMoneyGuideState.None);
				User.Instance.GuideType = ENGuideType.enNone;
				DestroyUI();
				AndroidManager.HideHandGuide();
				break;
			case ENGuideType.en_Bubble:
				if (User.Instance.GetBubbleGuideSymbol)
				{
					User.Instance.GetBubbleGuideSymbol = false;
				}
				ChangeBubbleState(enBubbleGuideState.None);
				User.Instance.GuideType = ENGuideType.enNone;
				DestroyUI();
				AndroidManager.HideHandGuide();
				AndroidManager.HideBubbleGuide();
				break;
			default:
				if (m_waitTime <= 0)
				{
					// Computed once and cached as the longer of the background close clip and the
					// hand close clip. For example, clips of 0.5 s and 0.3 s give a 0.5 s delay
					// before DestroyUI.
					m_waitTime = Mathf.Max(
						BGAni.GetClip(CLOSE_CLIP_NAME).length,
						HandGroupAnis[0].GetClip(HAND_CLOSE_CLIP_NAME).length);
				}

				BGAni.Play(CLOSE_CLIP_NAME);
				for (int i = 0; i < HandGroupAnis.Length; i++)
				{
					// Only the hand that was shown plays its close clip. Inactive hands stay
					// hidden.
					if (HandGroupAnis[i].gameObject.activeSelf)
					{
						HandGroupAnis[i].Play(HAND_CLOSE_CLIP_NAME);
					}
				}

				m_timer = 0f;
				m_switch = true;
				break;
		}
	}

	private void DestroyUI()
	{
		UIManager.Instance.CloseUI<UICtrlGuide>();
		m_curType = ENGuideType.enNone;
	}

	/// <summary>
	/// Waits m_waitTime seconds after CloseGuide's default branch, then closes the UI.
	/// </summary>
	private void DestroyTick()
	{
		if (m_switch)
		{
			if (m_timer >= m_waitTime)
			{
				m_timer = 0f;
				m_switch = false;

				DestroyUI();
			}

			m_timer += Time.deltaTime;
		}
	}
	#endregion

	#region Tick
	/// <summary>
	/// Runs every state machine each frame. Each tick returns early when its own state is idle, so
	/// only the active guide does work.
	/// </summary>
	protected override void Tick()
	{
		GetMoneyTick();
		DestroyTick();
		BubbleGuideTick();
		QuickCoinStateTick();
		ClickBGTick();
		GoldCardTick();
	}
	#endregion

	#region MainGetMoney갛홍
	/// <summary>
	/// Hides the dim background and shows the get-money hand, which closes itself after
	/// GET_MONEY_GUIDE_DIALOG_WAIT_TIME seconds unless it is closed sooner.
	/// </summary>
	private void OnGetMoneyBtn(Vector3 v3)
	{
		BGRoot_obj.SetActive(false);
		GetMoneyRoot_obj.SetActive(true);
		HandRoot_rect.localPosition = v3;

		ChangeGetMoneyState(enGetMoneyGuideState.Counting);
	}
	private void ChangeGetMoneyState(enGetMoneyGuideState state)
	{
		// Moving to None also tells listeners to stop the get-money button animation, both when
		// the guide times out and when ShowUI switches away from it.
		if (state == enGetMoneyGuideState.None)
		{
			EventDispatcher.Notify(GlobalEventsName.Events_OnGetMoneyBtnAniStop);
		}
		m_getMoneyCurState = state;
		m_getMoneyTimer = 0f;
	}
	private void GetMoneyTick()
	{
		if (m_getMoneyCurState == enGetMoneyGuideState.None)
		{
			return;
		}
		else
		if (m_getMoneyTimer >= GET_MONEY_GUIDE_DIALOG_WAIT_TIME)
		{
			CloseGuide();
		}
		else
		{
			m_getMoneyTimer += Time.deltaTime;
		}
	}
	#endregion

	#region 왕썹離駕寧콘
	/// <summary>
	/// Sequence: Opening lasts the open clip length, CountingDown lasts guide_duration, Closing
	/// lasts the close clip length, then CloseGuide runs. For example, 0.5 s + 3 s + 0.5 s shows
	/// the hand for about 4 s.
	/// </summary>
	private void OnQuickCoinGuide(Vector3 v3)
	{
		m_quickCountDownWaitTime = User.Instance.SendQuickCoinEnterInfoEventData.guide_duration;
		QuickCoin_obj.SetActive(true);
		HandRoot_rect.localPosition = v3;
		ChangeQuickCoinState(QuickCoinState.Opening);
	}
	private void ChangeQuickCoinState(QuickCoinState state)
	{
		// Each clip length is read when its state starts, so QuickCoinStateTick compares against
		// the length of the clip that is actually playing.
		if (state == QuickCoinState.Opening)
		{
			m_quickOpenClipLength = QuickCoinHand_ani.GetClip(HAND_OPEN_CLIP_NAME).length;
			QuickCoinHand_ani.Play(HAND_OPEN_CLIP_NAME);
		}
		else if (state == QuickCoinState.Closing)
		{
			m_quickCloseClipLength = QuickCoinHand_ani.GetClip(HAND_CLOSE_CLIP_NAME).length;
			QuickCoinHand_ani.Play(HAND_CLOSE_CLIP_NAME);
		}

		m_quickCoinState = state;
		m_quickCoinTimer = 0f;
	}
	/// <summary>
	/// Tapping the quick coin ends the guide at once and skips the countdown and close clip.
	/// </summary>
	public void DoCloseQuickCoin()
	{
		if (User.Instance.GuideType == ENGuideType.en_QuickCoin)
		{
			CloseGuide();
		}
	}
	private void QuickCoinStateTick()
	{
		if (m_quickCoinState == QuickCoinState.Stop)
		{
			return;
		}
		switch (m_quickCoinState)
		{
			case QuickCoinState.Opening:
				if (m_quickCoinTimer >= m_quickOpenClipLength)
				{
					ChangeQuickCoinState(QuickCoinState.CountingDown);
				}
				break;
			case QuickCoinState.CountingDown:
				if (m_quickCoinTimer >= m_quickCountDownWaitTime)
				{
					ChangeQuickCoinState(QuickCoinState.Closing);
				}
				break;
			case QuickCoinState.Closing:
				if (m_quickCoinTimer >= m_quickCloseClipLength)
				{
					CloseGuide();
					// Returns before the timer is advanced, because CloseGuide has already set the
					// state to Stop and torn the UI down.
					return;
				}
				break;
		}

		m_quickCoinTimer += Time.deltaTime;
	}
	#endregion

	#region 쾨쵱엇寧寧콘
	/// <summary>
	/// Shows the full-screen dim background and the gold card hand. The Wait state after the open
	/// clip lasts until a background tap or a tap on the gold card entry.
	/// </summary>
	private void OnGoldCardGuide(Vector3 v3)
	{
		HandRoot_rect.localPosition = v3;
		GoldCard_ani.gameObject.SetActive(true);
		ChangeGoldCardState(GoldCardState.Opening);

		BGAni.Play(OPEN_CLIP_NAME);
		BGRoot_obj.SetActive(true);
		SpecialRoot_obj.SetActive(false);
		TopBG_rect.gameObject.SetActive(false);
		BottomBG_rect.gameObject.SetActive(false);
		FullBG_obj.SetActive(true);

		// Tells listeners to move the gold card onto its guide layer. GoldCardTick sends false
		// when the guide closes.
		EventDispatcher.Notify(GlobalEventsName.Events_OnGoldCardChangeLayer, true);
	}
	private void ChangeGoldCardState(GoldCardState state)
	{
		if (state == GoldCardState.Opening)
		{
			m_goldCardOpenClipLength = GoldCard_ani.GetClip(HAND_OPEN_CLIP_NAME).length;
			GoldCard_ani.Play(HAND_OPEN_CLIP_NAME);
		}
		else if (state == GoldCardState.Closing)
		{
			m_goldCardCloseClipLength = GoldCard_ani.GetClip(HAND_CLOSE_CLIP_NAME).length;
			GoldCard_ani.Play(HAND_CLOSE_CLIP_NAME);
		}

		m_goldCardState = state;
		m_goldCardTimer = 0f;
	}
	private void GoldCardTick()
	{
		// Wait never times out, so its timer is not advanced. Only Opening and Closing are timed.
		if (m_goldCardState == GoldCardState.None ||
			m_goldCardState == GoldCardState.Wait)
		{
			return;
		}
		switch (m_goldCardState)
		{
			case GoldCardState.Opening:
				if (m_goldCardTimer >= m_goldCardOpenClipLength)
				{
					ChangeGoldCardState(GoldCardState.Wait);
				}
				break;
			case GoldCardState.Closing:
				if (m_goldCardTimer >= m_goldCardCloseClipLength)
				{
					// Once the close clip has finished, this resets the guide type, restores the
					// gold card layer and destroys the UI, in that order.
					ChangeGoldCardState(GoldCardState.None);
					User.Instance.GuideType = ENGuideType.enNone;
					EventDispatcher.Notify<bool>(GlobalEventsName.Events_OnGoldCardChangeLayer, false);
					DestroyUI();
					return;
				}
				break;
		}

		m_goldCardTimer += Time.deltaTime;
	}
	#endregion

	#region 然茄엇寧寧콘
	private void OnBubbleGuide(Vector3 v3)
	{
		// GetBubbleGuideSymbol picks the variant. When true, it shows the full-screen FirstLaunch
		// guide, which closes on a background tap. When false, it slides the hand from the UI
		// position of tile 76 to the target and then runs the timed tip sequence.
		bool showType = User.Instance.GetBubbleGuideSymbol;
		m_bubbleTipTime = User.Instance.BubbleGuideInfoData.tip_show_delay;
		m_bubbleDeadLineTime = User.Instance.BubbleGuideInfoData.show_during;
		m_tipTxtSwitch = User.Instance.BubbleGuideInfoData.tip_text_switch;
		m_guideTipTxtIndex = User.Instance.BubbleGuideInfoData.guide_tip_text_type;

		if (showType)
		{
			BGRoot_obj.SetActive(true);
			SpecialRoot_obj.SetActive(false);
			TopBG_rect.gameObject.SetActive(false);
			BottomBG_rect.gameObject.SetActive(false);
			FullBG_obj.SetActive(true);
			BubbleRoot_obj.SetActive(true);
			HandRoot_rect.localPosition = v3;
			EventDispatcher.Notify(GlobalEventsName.Events_OnBubbleGuideChangeSorting);

			ChangeBubbleState(enBubbleGuideState.FirstLaunch);
		}
		else
		{
			m_uiOriPos = LevelManager.Instance.Map.GetTiledUIPos(RootRect, 76);
			BGRoot_obj.SetActive(false);
			HandRoot_rect.localPosition = m_uiOriPos;
			BubbleRoot_obj.SetActive(true);
			m_bubbleTarPos = v3;
			Bubble_ani.Play(HAND_OPEN_CLIP_NAME);

			ChangeBubbleState(enBubbleGuideState.Start);
		}
	}
	/// <summary>
	/// Each entry resets m_bubbleTimer, so every timed state measures from its own start.
	/// </summary>
	private void ChangeBubbleState(enBubbleGuideState state)
	{
		if (state == enBubbleGuideState.ShowingTips)
		{
			// With the tip switch off, ShowingTips still runs its timer, but no tip appears.
			if (m_tipTxtSwitch)
			{
				BubbleTips_objs[2].SetActive(true);
				BubbleTips_objs[1].SetActive(false);
				BubbleTips_objs[0].SetActive(false);
				BubbleTip_ani.Play(OPEN_CLIP_NAME);
				AndroidManager.ShowBubbleGuideTip();
			}
		}
		else if (state == enBubbleGuideState.FirstLaunch)
		{
			// guide_tip_text_type 1 shows tip 0, 2 shows tip 1, and any other value hides every
			// tip. The Android tip is shown only for 1 and 2.
			switch (m_guideTipTxtIndex)
			{
				case 1:
					BubbleTips_objs[2].SetActive(false);
					BubbleTips_objs[1].SetActive(false);
					BubbleTips_objs[0].SetActive(true);
					AndroidManager.ShowBubbleGuideTip();
					break;
				case 2:
					BubbleTips_objs[2].SetActive(false);
					BubbleTips_objs[1].SetActive(true);
					BubbleTips_objs[0].SetActive(false);
					AndroidManager.ShowBubbleGuideTip();
					break;
				default:
					BubbleTips_objs[2].SetActive(false);
					BubbleTips_objs[1].SetActive(false);
					BubbleTips_objs[0].SetActive(false);
					break;
			}
			BubbleTip_ani.Play(OPEN_CLIP_NAME);
		}
		else if (state == enBubbleGuideState.Closing)
		{
			m_bubbleCloseAniLength = Bubble_ani.GetClip(HAND_CLOSE_CLIP_NAME).length;
			Bubble_ani.Play(HAND_CLOSE_CLIP_NAME);
		}
		m_bubbleCurState = state;
		m_bubbleTimer = 0f;
	}
	private void BubbleGuideTick()
	{
		if (m_bubbleCurState == enBubbleGuideState.None)
		{
			return;
		}

		switch (m_bubbleCurState)
		{
			case enBubbleGuideState.None:
			case enBubbleGuideState.FirstLaunch:
				break;
			case enBubbleGuideState.Start:
				// Each frame adds the share of the full offset that this frame represents, (target
				// - origin) * deltaTime / moveTime. For example, a 100-unit offset at 0.02 s per
				// frame moves 4 units a frame, so it arrives in 25 frames.
				HandRoot_rect.localPosition = HandRoot_rect.localPosition
					+ ((m_bubbleTarPos - m_uiOriPos) / (BUBBLE_GUIDE_HAND_MOVE_TIME / Time.deltaTime));

				// Ends one frame early and snaps to the exact target, so rounding in the per-frame
				// steps cannot leave the hand short of it or past it.
				if (m_bubbleTimer >= BUBBLE_GUIDE_HAND_MOVE_TIME - Time.deltaTime)
				{
					ChangeBubbleState(enBubbleGuideState.Doing);
					HandRoot_rect.localPosition = m_bubbleTarPos;
				}
				break;
			case enBubbleGuideState.Doing:
				if (m_bubbleTimer >= m_bubbleTipTime)
				{
					ChangeBubbleState(enBubbleGuideState.ShowingTips);
				}
				break;
			case enBubbleGuideState.ShowingTips:
				// The timer restarts on entering ShowingTips, so it subtracts the tip delay to
				// keep the total at show_during. For example, a delay of 15 and a duration of 20
				// show the tip at 15 s and begin closing at 20 s.
				if (m_bubbleTimer >= m_bubbleDeadLineTime - m_bubbleTipTime)
				{
					ChangeBubbleState(enBubbleGuideState.Closing);
				}
				break;
			case enBubbleGuideState.Closing:
				if (m_bubbleTimer >= m_bubbleCloseAniLength)
				{
					CloseGuide();
					return;
				}
				break;
		}

		m_bubbleTimer += Time.deltaTime;
	}
	#endregion

	#region 첨綠莉슥촘寧寧콘
	/// <summary>
	/// Places the daily mission cut-out at the target's x with its lower edge on the anchor: y
	/// equals half the height, so 200 tall gives y 100. The bottom dim panel begins 2 units below
	/// the cut-out's top edge, at 198 for that example.
	/// </summary>
	private void OnDailyMissionGuide(Vector3 v3)
	{
		BGRoot_obj.SetActive(true);
		TopBG_rect.gameObject.SetActive(false);
		BottomBG_rect.gameObject.SetActive(true);
		SpecialRoot_obj.SetActive(true);
		FullBG_obj.SetActive(false);

		ReceiveBGTarget_rect.gameObject.SetActive(false);
		DailyMissionBGTarget_rect.gameObject.SetActive(true);

		var size = DailyMissionBGTarget_rect.sizeDelta;

		DailyMissionBGTarget_rect.anchoredPosition = new Vector2(v3.x, size.y / 2);

		BottomBG_rect.offsetMin = new Vector2(0, size.y - 2);
		BottomBG_rect.offsetMax = new Vector2(0, 1000);

		BGAni.Play(OPEN_CLIP_NAME);

		HandRoot_rect.gameObject.SetActive(true);
		HandRoot_rect.localPosition = v3;
		HandGroupAnis[3].gameObject.SetActive(true);
		HandGroupAnis[3].Play(HAND_OPEN_CLIP_NAME);
	}
	#endregion

	#region 데赯땍寧寧콘
	/// <summary>
	/// isCoin chooses between the coin toast and the ingot toast. Background taps are blocked for
	/// the first m_clickBGWaitTime seconds through GuideAllowSwitch.
	/// </summary>
	private void OnPiggyGuide(Vector3 pos, bool isCoin)
	{
		BGRoot_obj.SetActive(true);
		FullBG_obj.SetActive(true);
		PiggyGroupCoinToast_obj.SetActive(isCoin);
		PiggyGroupIgnotToast_obj.SetActive(!isCoin);
		TopBG_rect.gameObject.SetActive(false);
		BottomBG_rect.gameObject.SetActive(false);
		SpecialRoot_obj.SetActive(false);
		PiggyGroup_obj.SetActive(true);
		HandRoot_rect.localPosition = pos;
		EventDispatcher.Notify(GlobalEventsName.Events_OnPiggyGuideStart);
		User.Instance.GuideAllowSwitch = false;
		m_clickBGTimer = 0;
		m_clickBGSwitch = true;
	}
	private void OnGetMoneyIngotsGuide(Vector3 pos)
	{
		BGRoot_obj.SetActive(true);
		FullBG_obj.SetActive(true);
		TopBG_rect.gameObject.SetActive(false);
		BottomBG_rect.gameObject.SetActive(false);
		SpecialRoot_obj.SetActive(false);
		GetMoneyIngotsGroup_obj.SetActive(true);
		HandRoot_rect.localPosition = pos;
		User.Instance.GetIngotsGuideSymbol = false;
		EventDispatcher.Notify(GlobalEventsName.Events_OnGetMoneyGroupGuideStart);
		User.Instance.GuideAllowSwitch = false;
		m_clickBGTimer = 0;
		m_clickBGSwitch = true;
	}
	/// <summary>
	/// Reached through the check event that a background tap fires. It blocks further taps, stops
	/// the tap timer and closes the guide at once without a close animation.
	/// </summary>
	private void OnPiggyGuideCheck()
	{
		User.Instance.GuideAllowSwitch = false;
		m_clickBGTimer = 0;
		m_clickBGSwitch = false;
		User.Instance.GuideType = ENGuideType.enNone;
		DestroyUI();
	}
	private void OnGetMoneyGroupGuideCheck()
	{
		User.Instance.GuideAllowSwitch = false;
		m_clickBGTimer = 0;
		m_clickBGSwitch = false;
		User.Instance.GuideType = ENGuideType.enNone;
		DestroyUI();
	}
	#endregion

	#region 쳥혤엇With莉슥촘寧寧콘
	private void OnReceiveMoney(Vector3 v3)
	{
		BGRoot_obj.SetActive(true);
		TopBG_rect.gameObject.SetActive(false);
		BottomBG_rect.gameObject.SetActive(true);
		SpecialRoot_obj.SetActive(true);
		FullBG_obj.SetActive(false);

		ReceiveBGTarget_rect.gameObject.SetActive(true);
		DailyMissionBGTarget_rect.gameObject.SetActive(false);

		var size = ReceiveBGTarget_rect.sizeDelta;

		// Hangs the receive cut-out below the top inset. For example, a height of 160 and a
		// TopOffset of 40 give y = -80 - 40 = -120. The bottom dim panel's top edge then sits at
		// -(160 - 5) - 40 = -195, which overlaps the cut-out by 5 units.
		ReceiveBGTarget_rect.anchoredPosition = new Vector2(v3.x, - size.y / 2 - User.Instance.TopOffset);

		BottomBG_rect.offsetMax = new Vector2(0, - (size.y - 5) - User.Instance.TopOffset);

		ReceiveMoneyExtendPanel_obj.SetActive(true);

		BGAni.Play(OPEN_CLIP_NAME);

		HandRoot_rect.gameObject.SetActive(true);
		HandRoot_rect.localPosition = v3;
		HandGroupAnis[2].gameObject.SetActive(true);
		HandGroupAnis[2].Play(HAND_OPEN_CLIP_NAME);
	}
	#endregion

	#region 뤽박尻寧寧콘
	private void OnRedPackage(Vector3 v3)
	{
		BGRoot_obj.SetActive(true);
		TopBG_rect.gameObject.SetActive(true);
		BottomBG_rect.gameObject.SetActive(false);
		SpecialRoot_obj.SetActive(false);
		FullBG_obj.SetActive(false);

		TopBG_rect.offsetMax = Vector2.zero;
		TopBG_rect.offsetMin = Vector2.zero;

		BGAni.Play(OPEN_CLIP_NAME);

		HandRoot_rect.gameObject.SetActive(true);
		// Red packet and tile guides convert the target through Utils.Get2DRectPos into RootRect
		// space. The other guides use v3 directly as a local position.
		HandRoot_rect.localPosition = Utils.Get2DRectPos(RootRect, v3);
		HandGroupAnis[0].gameObject.SetActive(true);
		HandGroupAnis[0].Play(HAND_OPEN_CLIP_NAME);
	}

	public void SetRedPacketDialog(bool isLeft)
	{
		// A true value activates RedPacketRightDialog_obj, and false activates
		// RedPacketLeftDialog_obj.
		RedPacketLeftDialog_obj.SetActive(!isLeft);
		RedPacketRightDialog_obj.SetActive(isLeft);
	}
	#endregion

	#region 뵨炬엇寧寧콘
	private void OnTiled(Vector3 v3)
	{
		BGRoot_obj.SetActive(true);
		TopBG_rect.gameObject.SetActive(true);
		BottomBG_rect.gameObject.SetActive(false);
		SpecialRoot_obj.SetActive(false);
		FullBG_obj.SetActive(false);

		TopBG_rect.offsetMax = Vector2.zero;
		TopBG_rect.offsetMin = Vector2.zero;

		BGAni.Play(OPEN_CLIP_NAME);

		HandRoot_rect.gameObject.SetActive(true);
		HandRoot_rect.localPosition = Utils.Get2DRectPos(RootRect, v3);
		HandGroupAnis[1].gameObject.SetActive(true);
		HandGroupAnis[1].Play(HAND_OPEN_CLIP_NAME);
	}
	#endregion

	#region 객큐
	public void OnClickReceiveBtn()
	{
		EventDispatcher.Notify(GlobalEventsName.Events_GuideReceiveBtnClick);
		// Disabled after one tap so the event fires only once. ShowGuide enables the button again
		// for the next guide.
		ReceiveBtn.interactable = false;
	}

	public void OnClickDailyMissionGuideBtn()
	{
		EventDispatcher.Notify(GlobalEventsName.Events_GuideDailyMissionBtnClick);
		DailyMissionBtn.interactable = false;
	}
	#endregion
}
