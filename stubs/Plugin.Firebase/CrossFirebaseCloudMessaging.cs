// Stands in for Plugin.Firebase.CloudMessaging (CrossFirebaseCloudMessaging, IFirebaseCloudMessaging, FCMNotification
// and the notification event args): push messaging without Google's services or a network. The device token is
// made once by this stand-in; notifications arrive only when the host or a test hands them in.
namespace Plugin.Firebase.CloudMessaging;

public static class CrossFirebaseCloudMessaging
{
    public static IFirebaseCloudMessaging Current { get; } = new FirebaseCloudMessagingImplementation();
}

public interface IFirebaseCloudMessaging
{
    event EventHandler<FCMNotificationReceivedEventArgs> NotificationReceived;
    event EventHandler<FCMNotificationTappedEventArgs> NotificationTapped;

    Task CheckIfValidAsync();
    Task<string> GetTokenAsync();

    /// <summary>
    /// Hands in a notification that arrived while the app runs.
    /// </summary>
    void OnNotificationReceived(FCMNotification notification);

    /// <summary>
    /// Hands in a notification that the user tapped.
    /// </summary>
    void OnNotificationTapped(FCMNotification notification);
}

public sealed class FCMNotification
{
    public FCMNotification(IDictionary<string, string>? data = null)
        => Data = data ?? new Dictionary<string, string>();

    public IDictionary<string, string> Data { get; }
}

public sealed class FCMNotificationReceivedEventArgs : EventArgs
{
    public FCMNotificationReceivedEventArgs(FCMNotification notification) => Notification = notification;

    public FCMNotification Notification { get; }
}

public sealed class FCMNotificationTappedEventArgs : EventArgs
{
    public FCMNotificationTappedEventArgs(FCMNotification notification) => Notification = notification;

    public FCMNotification Notification { get; }
}

internal sealed class FirebaseCloudMessagingImplementation : IFirebaseCloudMessaging
{
    private readonly Lazy<string> _token = new(() => Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant());

    public event EventHandler<FCMNotificationReceivedEventArgs>? NotificationReceived;
    public event EventHandler<FCMNotificationTappedEventArgs>? NotificationTapped;

    /// <summary>
    /// On a phone this fails when push messaging can't be had; this stand-in always can.
    /// </summary>
    public Task CheckIfValidAsync() => Task.CompletedTask;

    public Task<string> GetTokenAsync() => Task.FromResult(_token.Value);

    public void OnNotificationReceived(FCMNotification notification)
        => NotificationReceived?.Invoke(this, new FCMNotificationReceivedEventArgs(notification));

    public void OnNotificationTapped(FCMNotification notification)
        => NotificationTapped?.Invoke(this, new FCMNotificationTappedEventArgs(notification));
}
