/*
 * Carries a clipboard notification text through the CommunityToolkit messenger by wrapping a
 * mutable data object in a ValueChangedMessage.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages;

/// <summary>
/// https://learn.microsoft.com/en-us/dotnet/communitytoolkit/mvvm/messenger
/// </summary>
public class ClipboardMessage(ClipboardMessageData data)
        : ValueChangedMessage<ClipboardMessageData>(data);

public class ClipboardMessageData(string message)
{
    /// <summary>
    /// The parameterless form falls back to a fixed default text.
    /// </summary>
    public ClipboardMessageData() : this("Текст скопирован в буфер обмена")
    {
    }

    public string Message { get; set; } = message;
}
