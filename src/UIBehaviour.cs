/*
 * Every instance registers for UpdataData in Awake and announces itself in Start with its object
 * name and itself, so a receiver can attach listeners through AddButtonEvent or AddTogleEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 挂在每个按钮、开关和文本上：文本按物体名字接收UpdataData，按钮和开关在Start时发出AddButtonEvent
/// </summary>
public class UIBehaviour : MonoBehaviour, IMsgReceiver, IMsgSender
{
    private void Awake()
    {
        QMsgDispatcher.RegisterGlobalMsg(this, MessageName.UpdataData, UpdataData);
    }

    private void Start()
    {
        QMsgDispatcher.SendGlobalMsg(this, MessageName.AddButtonEvent, gameObject.name, this);
    }

    /// <summary>
    /// key和物体名字相同时显示数据
    /// </summary>
    public void UpdataData(params object[] paramsList)
    {
        if ((string)paramsList[0] == gameObject.name)
        {
            // Needs a Text component on the object; the value is shown through ToString.
            GetComponent<Text>().text = paramsList[1].ToString();
        }
    }

    public void AddButtonEvent(UnityAction action)
    {
        GetComponent<Button>().onClick.AddListener(action);
    }

    public void AddTogleEvent(UnityAction<bool> action)
    {
        GetComponent<Toggle>().onValueChanged.AddListener(action);
    }
}
