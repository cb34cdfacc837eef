/*
 * Announces that an item was added to or removed from favorites, carrying the outcome flag and a
 * text to show.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages;

/// <summary>
/// https://learn.microsoft.com/en-us/dotnet/communitytoolkit/mvvm/messenger
/// </summary>
public class FavoritesMessage(FavoritesMessageData data)
        : ValueChangedMessage<FavoritesMessageData>(data);

public class FavoritesMessageData(string message, bool isAdded)
{
    /// <summary>
    /// Picks one of two fixed texts from isAdded, so callers need only supply the flag.
    /// </summary>
    public FavoritesMessageData(bool isAdded) : this(isAdded ? "Добавлено в Избранное" : "Удалено из Избранного", isAdded)
    {
    }

    public string Message { get; set; } = message;

    public bool IsAdded { get; set; } = isAdded;
}
