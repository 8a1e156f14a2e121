/*
 * Unity entry component that keeps the device awake, caps the frame rate at 60 and survives scene
 * loads, then forwards its lifecycle calls to the AppFacade singleton. Start passes this component
 * to AppFacade.OnStart so the facade can run coroutines on it. Error-level log messages are also
 * routed to AndroidManager.ThrowException.
 */
using UnityEngine;

public class Launch : MonoBehaviour {
    void Awake() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep; //恒屏幕亮
        Application.targetFrameRate = 60;
        // 设置游戏物体.
        DontDestroyOnLoad(gameObject); //保持在不同加载场景时,对象不被销毁  
        Application.logMessageReceived += CaptureLog;
        // The first Instance access also constructs the facade and all its managers; this Init
        // runs in Awake, before OnStart runs in Start.
        AppFacade.Instance.Init();
    }

    void Start() {
        AppFacade.Instance.OnStart(gameObject, this);
    }

    void Update() {
        AppFacade.Instance.OnUpdate();
    }

    void FixedUpdate() {
        AppFacade.Instance.OnFixedUpdate();
    }

    void LateUpdate() {
        AppFacade.Instance.OnLateUpdate();
    }

    void OnDestroy() {
        AppFacade.Instance.OnDestroy();
    }

    void OnApplicationFocus(bool focus) {
    }

    void OnApplicationPause(bool pause) {
    }

    void OnApplicationQuit() {
    }

    /// <summary>
    /// Log信息捕获
    /// </summary>
    /// <param name="condition">日志内容</param>
    /// <param name="stacktrace">堆栈跟踪</param>
    /// <param name="type">日志类型</param>
    private void CaptureLog(string condition, string stacktrace, LogType type) {
        // Only asserts, exceptions and errors are forwarded, and commas in both the message and
        // the stack trace are first replaced with spaces.
        if (LogType.Assert == type || LogType.Exception == type || LogType.Error == type) {

            condition = condition.Replace(',', ' ');
            stacktrace = stacktrace.Replace(',', ' ');
            AndroidManager.ThrowException("condition:" + condition + " stacktrace:" + stacktrace);

        }
    }
}
