/*
 * Broadcasts a change to a user preference as a name and value pair wrapped for the messenger.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages;

/// <summary>
/// https://learn.microsoft.com/en-us/dotnet/communitytoolkit/mvvm/messenger
/// </summary>
public class UserPreferenceMessage(UserPreferenceMessageData data)
        : ValueChangedMessage<UserPreferenceMessageData>(data);

public class UserPreferenceMessageData(string name, string value)
{
    public string Name { get; set; } = name;

    /// <summary>
    /// Stored as text, so settings of other types travel in string form.
    /// </summary>
    public string Value { get; set; } = value;
}
