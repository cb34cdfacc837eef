/*
 * Wraps a user event kind in a CommunityToolkit ValueChangedMessage so it can travel through the
 * toolkit's messenger.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages.Users
{
    public class UserEventMessage : ValueChangedMessage<UserEventMessageType>
    {
        /// <summary>
        /// The given kind is exposed to recipients as the message's Value.
        /// </summary>
        public UserEventMessage(UserEventMessageType type) : base(type) { }
    }

    public enum UserEventMessageType
    {
        UserDataUpdated,
        UserSignedIn,
        UserSignedOut,
        UserResetAuthorization,
        /// <summary>
        /// Comes as a pair with UnviewedPushNotExists, so recipients get both states.
        /// </summary>
        UnviewedPushExists,
        UnviewedPushNotExists,
    }
}
