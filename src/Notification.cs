using System.Collections;


/// <summary>
/// 该类的对象是单次传递通知消息的结构体
/// 通过它可以把接受到的消息传给对应的observer
/// </summary>

public class Notification
{
	/// <summary>
	/// userInfo is passed on exactly as given to postNotification and may be null.
	/// </summary>
	public Hashtable userInfo;
}
