/// <summary>
/// String names for posted notifications, and the delegate signature their handlers match.
/// </summary>
public static class NotificationName
{
    public const string iapResult       = "iapResult";
    public const string didChangeMyInfo = "didChangeMyInfo";
}

public delegate void NotifyEventHandler(Notification notification);
