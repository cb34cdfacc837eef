/*
 * Carries a warning for display. Only the message text is required, while the title and button
 * text start from fixed defaults and can be overwritten.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages;

/// <summary>
/// https://learn.microsoft.com/en-us/dotnet/communitytoolkit/mvvm/messenger
/// </summary>
public class WarningMessage(WarningMessageData data)
        : ValueChangedMessage<WarningMessageData>(data);

public class WarningMessageData(string message)
{
    public string Title { get; set; } = "Внимание";

    public string Message { get; set; } = message;

    public string ButtonText { get; set; } = "OK";
}
