/*
 * One settings toggle row. OnInitSoundData binds the click handler, stores the setting type and
 * the starting state, shows the open or off image and sets the title from the type. Each click
 * flips the state, redraws it, sets the AudioManager volume only for game sound, and reports the
 * new state to AndroidManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICtrlSoundSwitch : MonoBehaviour
{
    public Button Switch;
    public Text Title;
    public GameObject Open;
    public GameObject Off;

    private ENSoundType m_SoundType;
    private bool m_Enable;

    void OnDestroy()
    {
        Switch.onClick.RemoveListener(OnClickSwitch);
    }
    /// <summary>
    /// 설맡넋埼 痰黨令쭝긋썹
    /// </summary>
    public void OnInitSoundData(ENSoundType type, bool value)
    {
        Switch.onClick.AddListener(OnClickSwitch);
        m_SoundType = type;
        m_Enable = value;
        SetSwitchStatus();
        // A type outside these four cases leaves Title unchanged.
        switch (type)
        {
            case ENSoundType.enBackGround:
                Title.text = "背景音效";
                break;
            case ENSoundType.enGameSound:
                Title.text = "游戏音效";
                break;
            case ENSoundType.enShock:
                Title.text = "游戏震动";
                break;
            case ENSoundType.enPromptSound:
                Title.text = "语音提示";
                break;
        }
    }

    void SetSwitchStatus()
    {
        Open.SetActive(m_Enable);
        Off.SetActive(!m_Enable);
    }

    void OnClickSwitch()
    {
        m_Enable = !m_Enable;
        SetSwitchStatus();

        if (m_SoundType == ENSoundType.enGameSound)
            AudioManager.Instance.SetSoundVolume(m_Enable ? 1 : 0);
        // The enum's int value tells AndroidManager which setting changed.
        AndroidManager.OnSoundConfigClick((int)m_SoundType, m_Enable);
    }
}
