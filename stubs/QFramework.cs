// Stand-in for QFramework's global messages (QMsgDispatcher, IMsgReceiver, IMsgSender) and for the
// framework managers that Initializer adds (ResMgr, UIMgr, AppMgr, TableDataMgr: empty components).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface IMsgReceiver { }
public interface IMsgSender { }

public static class QMsgDispatcher
{
    static readonly List<(IMsgReceiver receiver, string name, Action<object[]> handler)> handlers =
        new List<(IMsgReceiver, string, Action<object[]>)>();

    public static void RegisterGlobalMsg(IMsgReceiver receiver, string msgName, Action<object[]> handler) =>
        handlers.Add((receiver, msgName, handler));

    /// <summary>Handlers run in registration order, also for inactive objects; those of a scene that is gone are dropped.</summary>
    public static void SendGlobalMsg(IMsgSender sender, string msgName, params object[] paramList)
    {
        handlers.RemoveAll(h => h.receiver is UnityEngine.Object o && o == null);
        foreach (var h in handlers.Where(h => h.name == msgName).ToList()) h.handler(paramList);
    }
}

public class ResMgr : MonoBehaviour { }
public class UIMgr : MonoBehaviour { }
public class AppMgr : MonoBehaviour { }
public class TableDataMgr : MonoBehaviour { }
