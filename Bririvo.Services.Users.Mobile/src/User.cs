/*
 * Presents a claim collection as an IUser. Every property except Claims is computed from the
 * claims on each access through the collection's Get extension methods, so nothing is cached here.
 */
using System.Net.Mail;

using Bririvo.Common;
using Bririvo.Services.Users.Abstractions;

namespace Bririvo.Services.Users.Mobile
{
    public class User : IUser
    {
        #region Constructor
        public User(UserClaimCollection claims)
        {
            Claims = claims;
        }
        #endregion

        #region Public functions
        public UserClaimCollection Claims { get; }
        public string? Id => Claims.GetUserId();
        public string? Name => Claims.GetUserName();
        public MailAddress? Email => Claims.GetEmailAddress();
        public PhoneNumber? Phone => Claims.GetPhoneNumber();
        public bool IsEmailConfirmed => Claims.GetIsEmailConfirmed();
        public bool IsPhoneConfirmed => Claims.GetIsPhoneConfirmed();
        /// <summary>
        /// An email or phone counts as confirmed only when the value is present and its
        /// confirmation claim is true. Otherwise these return null, even if the address or number
        /// itself exists.
        /// </summary>
        public MailAddress? ConfirmedEmail => Email != null && IsEmailConfirmed ? Email : null;
        public PhoneNumber? ConfirmedPhone => Phone != null && IsPhoneConfirmed ? Phone : null;
        public bool HasPassword => Claims.GetHasPassword();
        public string? SecurityStamp => Claims.GetSecurityStamp();
        public List<string> Roles => Claims.GetRoles();
        #endregion
    }
}
