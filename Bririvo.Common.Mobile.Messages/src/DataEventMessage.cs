/*
 * Reports a failed data request through the CommunityToolkit messenger. The message constructor
 * builds its own data object from the event type and fills in the optional status code,
 * user-facing error text and exception, each left null when omitted.
 */
using System.Net;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages;

/// <summary>
/// https://learn.microsoft.com/en-us/dotnet/communitytoolkit/mvvm/messenger
/// </summary>
public class DataEventMessage(
    DataEventMessageType type,
    HttpStatusCode? statusCode = null,
    string? userErrorMessage = null,
    Exception? exception = null)
        : ValueChangedMessage<DataEventMessageData>(new DataEventMessageData(type)
        {
            StatusCode = statusCode,
            UserErrorMessage = userErrorMessage,
            Exception = exception,
        });

public class DataEventMessageData(DataEventMessageType type)
{
    public DataEventMessageType MessageType { get; } = type;
    public HttpStatusCode? StatusCode { get; set; }
    public string? UserErrorMessage { get; set; }
    public Exception? Exception { get; set; }
}

/// <summary>
/// Holds a single member, so every message of this kind reports RequestBytesFailure.
/// </summary>
public enum DataEventMessageType
{
    RequestBytesFailure,
}
