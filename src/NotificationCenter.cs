/*
 * Keeps a name-keyed observer registry. Each notification name maps to a NotificationGroup holding
 * one combined delegate per sender object. addObserver creates the group on demand and chains
 * extra callbacks for the same sender. postNotification wraps userInfo in a Notification and
 * queues delivery to every handler in the group through Loom.QueueOnMainThread. removeObserver
 * drops a sender from one name or from every name.
 */
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// NotificationGroup是消息与监听者(监听者和其消息处理函数对)的对应结构
/// 键值对：
/// 		 通知名：NotificationGroup
/// 保存当前消息名对应的观察者(通知接收对象)链表
/// 每当有对这条消息的监听时，就把该监听以(发送者，消息处理函数(也就是管理者的defaultHandle))的形式加到该链表中。
/// 当消息到达时，管理者通过链表，将消息通过消息处理函数派发到每个监听者手中。
/// </summary>
public class NotificationGroup
{
	/// <summary>
	/// Keys are the subscribing objects, and each value is a multicast delegate, so one sender can
	/// hold several callbacks for a name.
	/// </summary>
	public Dictionary<object, NotifyEventHandler> scPairs = new Dictionary<object, NotifyEventHandler>();
}

/// <summary>
/// NotificationCenter(通知中心)即通知管理者(单例)
/// </summary>
public class NotificationCenter  
{ 
	private Dictionary<string, NotificationGroup> _notiTable = new Dictionary<string, NotificationGroup>();	//通过监听者获得监听来源

	public static NotificationCenter DefaultCenter()
	{
		return _singleton;
	}

	/// <summary>
	/// 监听消息
	/// </summary>
	public void addObserver(object sender , string name , NotifyEventHandler callback)
	{
		NotificationGroup notiGrp = null;
		// 首先按名称查看表中有没有已存在对应名称的监听列表
		// 有则直接获得该监听列表，没有则在表中创建新的监听列表
		if (_notiTable.ContainsKey(name)) {
			notiGrp = _notiTable[name];
		} else {
			notiGrp = new NotificationGroup(); 
			_notiTable [name] = notiGrp;
		}

		// 向监听队列中，添加新的监听
		if (notiGrp.scPairs.ContainsKey(sender)){
			// Delegates combine, so adding the same callback twice makes it fire twice per post.
			notiGrp.scPairs[sender] += callback;
		}
		else{
			notiGrp.scPairs [sender] = callback;
		}
	}

	/// <summary>
	/// 发送消息(多线程主动方式通知，在子类方式中实现)
	/// </summary> 
	public void postNotification(string name , Hashtable userInfo)
	{
		if(!_notiTable.ContainsKey(name))
			return;

		NotificationGroup notiGrp = _notiTable [name]; 
		if (notiGrp != null) 
		{ 
			Notification noti = new Notification();
			noti.userInfo = userInfo;
			// Delivery happens later on the main thread and walks the group as it is at that time.
			// Handlers that add or remove observers for this same name during the loop make the
			// Dictionary enumeration throw InvalidOperationException.
			Loom.QueueOnMainThread(delegate() {
				foreach (NotifyEventHandler handler in notiGrp.scPairs.Values) { 
					handler(noti); 
				} 
			});
		} 
	}

	/// <summary>
	/// 监听返反监听
	/// </summary>
	public void removeObserver(object sender,string name)
	{
		if(!_notiTable.ContainsKey(name))
			return;
		
		NotificationGroup notiGrp = _notiTable [name];
		notiGrp.scPairs.Remove (sender);
		
		// An emptied group is dropped, so a later post to this name returns early.
		if (notiGrp.scPairs.Count == 0) {
			_notiTable.Remove (name);
		}
	}
	
	public void removeObserver(object sender)
	{
		// Unlike the single-name overload, this one leaves empty groups in the table.
		foreach(string name in _notiTable.Keys)
		{
			NotificationGroup notiGrp = _notiTable [name];
			notiGrp.scPairs.Remove (sender);
		}
	}

	static readonly NotificationCenter _singleton = new NotificationCenter(); 
}
