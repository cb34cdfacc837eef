/*
 * Sends a help text through the messenger with a display duration, wrapped in a
 * ValueChangedMessage.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages;

/// <summary>
/// https://learn.microsoft.com/en-us/dotnet/communitytoolkit/mvvm/messenger
/// </summary>
public class HelpMessage(HelpMessageData data)
        : ValueChangedMessage<HelpMessageData>(data);

public class HelpMessageData(string message)
{
    public string Message { get; set; } = message;

    /// <summary>
    /// Defaults to five minutes unless the sender sets it.
    /// </summary>
    public TimeSpan Duration { get; set; } = TimeSpan.FromMinutes(5);
}
