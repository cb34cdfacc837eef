using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages;

/// <summary>
/// Сообщения, связанные с событиями жизненного цикла приложения.
/// </summary>
public class AppEventMessage(AppEventMessageType type)
    : ValueChangedMessage<AppEventMessageType>(type);

/// <summary>
/// Lifecycle states and a theme change share one message type, so a receiver must switch on the
/// value to tell them apart.
/// </summary>
public enum AppEventMessageType
{
    Created,
    Activated,
    Deactivated,
    Stopped,
    Resumed,
    Destroying,

    ThemeChanged,

    NavigatedToWebPayment,
}
