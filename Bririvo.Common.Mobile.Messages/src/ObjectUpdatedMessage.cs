/*
 * Signals that an object changed, in two forms: a generic message whose data keeps the object
 * typed as T, and a non-generic one holding it as object. Both store it read-only and leave it
 * null or default when omitted.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages;

/// <summary>
/// https://learn.microsoft.com/en-us/dotnet/communitytoolkit/mvvm/messenger
/// </summary>
public class ObjectUpdatedMessage<T>(ObjectUpdatedMessageData<T> data)
        : ValueChangedMessage<ObjectUpdatedMessageData<T>>(data);

public class ObjectUpdatedMessageData<T>(T? obj = default)
{
    public T? Obj { get; } = obj;
}

/// <summary>
/// https://learn.microsoft.com/en-us/dotnet/communitytoolkit/mvvm/messenger
/// </summary>
public class ObjectUpdatedMessage(ObjectUpdatedMessageData data) : ValueChangedMessage<ObjectUpdatedMessageData>(data);

public class ObjectUpdatedMessageData(object? obj = null)
{
    public object? Obj { get; } = obj;
}
