/*
 * Manages reusable gesture-guidance hand effects kept as slots in a list. ShowHand reuses the
 * first slot whose Switch is false. When none is free, it pops a new instance from ResourcePool
 * and appends a slot. Tick adds frame time to each active slot's timer and hides the slot once the
 * timer reaches its WaitTime, reporting false to AndroidManager. A check event carrying a matching
 * type hides that slot early and reports true. The listener is added on ShowUI and removed on
 * RemoveEvents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICtrlGestureGuidance : UICtrlBase {
    public RectTransform Root;

    public override void ShowUI(object[] args) {
        base.ShowUI(args);
        RegisterEvents();
    }

    private void RegisterEvents() {
        EventDispatcher.AddListener<int>(GlobalEventsName.Events_OnGestureGuidanceCheck, OnGestureGuidanceCheck);
    }

    private void DeregisterEvents() {
        EventDispatcher.RemoveListener<int>(GlobalEventsName.Events_OnGestureGuidanceCheck, OnGestureGuidanceCheck);
    }

    // Closing the panel stops its check; the next ShowUI adds it again.
    protected override void RemoveEvents() {
        DeregisterEvents();
    }

    /// <summary>
    /// Only the first slot whose Type matches is hidden, and then the method returns. Passing true
    /// to AndroidManager separates this event-driven hide from Tick's timeout, which passes false.
    /// If no slot matches, nothing is reported.
    /// </summary>
    private void OnGestureGuidanceCheck(int type) {
        for (int i = 0; i < m_hands.Count; i++) {
            if (m_hands[i].Type == type) {
                m_hands[i].Switch = false;
                m_hands[i].Mono.SetParent(Root);
                m_hands[i].Mono.SetEffectActive(false);
                m_hands[i].Mono.SetActive(false);
                AndroidManager.OnHideGestureGuidance(true);
                return;
            }
        }
    }

    private void DestroyUI() {
        DeregisterEvents();
        UIManager.Instance.CloseUI<UICtrlGestureGuidance>();
    }

    protected override void Tick() {
        base.Tick();
        if (m_hands != null && m_hands.Count > 0) {
            for (int i = 0; i < m_hands.Count; i++) {
                if (m_hands[i].Switch) {
                    // The timer counts up from 0 by frame time. With WaitTime 3 at 60 frames per
                    // second, the hand hides after about 180 ticks. On expiry the effect is
                    // reparented to Root, so a hand shown under another parent returns to it.
                    if (m_hands[i].Timer >= m_hands[i].WaitTime) {
                        m_hands[i].Switch = false;
                        m_hands[i].Mono.SetActive(false);
                        m_hands[i].Mono.SetParent(Root);
                        AndroidManager.OnHideGestureGuidance(false);
                    }
                    else {
                        m_hands[i].Timer += Time.deltaTime;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows a hand at a position under Root. A slot is free when Switch is false. The list only
    /// grows, by one pooled instance when every slot is busy.
    /// </summary>
    public void ShowHand(Vector3 pos, ShowGestureGuidanceEventData data) {
        bool hasFreeSlot = false;
        int index = 0;
        for (int i = 0; i < m_hands.Count; i++) {
            if (m_hands[i].Switch == false) {
                hasFreeSlot = true;
                index = i;
                break;
            }
        }
        if (hasFreeSlot) {
            m_hands[index].Type = data.type;
            // Reset zeroes Timer, stores the new duration and sets Switch true, so Tick starts
            // counting this slot.
            m_hands[index].Reset(data.duration);
            m_hands[index].Mono.SetParent(Root);
            m_hands[index].Mono.SetPos(pos);
            m_hands[index].Mono.SetEffectActive(data.withFlash);
            m_hands[index].Mono.SetActive(true);
        }
        else {
            GameObject go = ResourcePool.Instance.Pop(GlobalResPath.GestureGuidance);
            GestureGuidanceEffect effect = go.GetComponent<GestureGuidanceEffect>();
            go.transform.SetParent(Root, false);
            // A new slot starts with Timer 0 and Switch true, the same state Reset gives a reused
            // slot.
            GestureGuidanceData newData = new GestureGuidanceData(data.type, effect, 0, data.duration, true);
            m_hands.Add(newData);
            effect.SetPos(pos);
            effect.SetEffectActive(data.withFlash);
            effect.SetActive(true);
        }
        AndroidManager.OnShowGestureGuidanceSuccess(data.type);
    }

    /// <summary>
    /// Chooses a slot the same way as the position overload, but parents the hand under father
    /// instead of placing it.
    /// </summary>
    public void ShowHand(RectTransform father, ShowGestureGuidanceEventData data) {
        bool hasFreeSlot = false;
        int index = 0;
        for (int i = 0; i < m_hands.Count; i++) {
            if (m_hands[i].Switch == false) {
                hasFreeSlot = true;
                index = i;
                break;
            }
        }
        if (hasFreeSlot) {
            m_hands[index].Type = data.type;
            m_hands[index].Reset(data.duration);
            m_hands[index].Mono.SetParent(father);
            m_hands[index].Mono.SetEffectActive(data.withFlash);
            m_hands[index].Mono.SetActive(true);
        }
        else {
            GameObject go = ResourcePool.Instance.Pop(GlobalResPath.GestureGuidance);
            GestureGuidanceEffect effect = go.GetComponent<GestureGuidanceEffect>();
            // The new instance is first placed under Root, then the effect moves it under father.
            go.transform.SetParent(Root, false);
            GestureGuidanceData newData = new GestureGuidanceData(data.type, effect, 0, data.duration, true);
            m_hands.Add(newData);
            effect.SetParent(father);
            effect.SetEffectActive(data.withFlash);
            effect.SetActive(true);
        }
        AndroidManager.OnShowGestureGuidanceSuccess(data.type);
    }

    /// <summary>
    /// Frees the first slot with this type and hides it, without reparenting it or notifying
    /// AndroidManager.
    /// </summary>
    public void HideHand(int type) {
        for (int i = 0; i < m_hands.Count; i++) {
            if (m_hands[i].Type == type) {
                m_hands[i].Switch = false;
                m_hands[i].Timer = 0;
                m_hands[i].Mono.SetActive(false);
                return;
            }
        }
    }

    /// <summary>
    /// Slots are never removed. Any slot with Switch false can be reused by ShowHand.
    /// </summary>
    List<GestureGuidanceData> m_hands = new List<GestureGuidanceData>();

    /// <summary>
    /// Type is the key for hide lookups. Timer and WaitTime share Time.deltaTime's unit, seconds,
    /// and Switch marks the slot in use.
    /// </summary>
    public class GestureGuidanceData
    {
        public int Type;
        public GestureGuidanceEffect Mono;
        public float Timer;
        public float WaitTime;
        public bool Switch;

        public GestureGuidanceData(int Type, GestureGuidanceEffect effect, float timer, float waitTime, bool Switch) {
            this.Type = Type;
            this.Mono = effect;
            this.Timer = timer;
            this.WaitTime = waitTime;
            this.Switch = Switch;
        }

        public void Reset(float waitTime) {
            Timer = 0;
            WaitTime = waitTime;
            Switch = true;
        }
    }
}
