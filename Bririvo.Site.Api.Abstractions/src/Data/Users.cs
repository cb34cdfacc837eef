/*
 * Contracts for sign-in, sign-out, password and QR-based login endpoints. Most requests are POST
 * and serialize their properties. The two token requests are GET and carry the token in a query
 * string that the constructor builds. Both QR results share one image payload and a UTC expiry
 * through SignInQrResultBase. The Obsolete region keeps the older registration, login and reset
 * contracts, and the attribute makes every use of them show as obsolete.
 */
using System;
using System.Net.Http;
using Bririvo.Services.Users.Abstractions;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data
{
    public class Users
    {
        public class SignInWithPassword
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Users/SignInWithPassword", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Login and Password are serialized as given, along with the Remember flag.
                /// </summary>
                public string Login { get; set; }
                public string Password { get; set; }
                public bool Remember { get; set; }
            }

            /// <summary>
            /// Shape comes from UserSignInResult in the users service abstractions, and the empty
            /// subclass gives this endpoint its own type.
            /// </summary>
            public class Result : UserSignInResult
            {
            }
        }

        public class SignInWithSecurityStamp
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Users/SignInWithSecurityStamp_v2", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Signs in with a user name and security stamp instead of a password. These are
                /// the same two fields that GetSignInMobileCredentials.Result returns.
                /// </summary>
                public string UserName { get; set; }
                public string SecurityStamp { get; set; }
                public bool Remember { get; set; }
            }

            public class Result : UserSignInResult
            {
            }
        }

        public class GetSignInMobileCredentials
        {
            public class ClientRequest : ClientRequestBase
            {
                /// <summary>
                /// tokenParam and tokenValue are inserted verbatim into the path. For example,
                /// ("t", "abc") gives "/Users/GetSignInMobileCredentials?t=abc".
                /// </summary>
                public ClientRequest(string tokenParam, string tokenValue) : base(
                    $"/Users/GetSignInMobileCredentials?{tokenParam}={tokenValue}", HttpMethod.Get)
                {
                }
            }

            /// <summary>
            /// Carries UserName and SecurityStamp, which can be passed on to
            /// SignInWithSecurityStamp.
            /// </summary>
            public class Result
            {
                public string UserName { get; set; }
                public string SecurityStamp { get; set; }
            }
        }

        public class GetSignInMobileTokenQr
        {
            public class ClientRequest : ClientRequestBase
            {
                /// <summary>
                /// Has no fields, so only Context is serialized.
                /// </summary>
                public ClientRequest() : base(
                    "/Users/GetSignInMobileTokenQr", HttpMethod.Post)
                {
                }
            }

            /// <summary>
            /// The image bytes and expiry come from SignInQrResultBase.
            /// </summary>
            public class Result : SignInQrResultBase
            {
            }
        }

        public class GetSignInDesktopTokenQr
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base(
                    "/Users/GetSignInDesktopTokenQr", HttpMethod.Post)
                {
                }
            }

            public class Result : SignInQrResultBase
            {
            }

            public class TokenData
            {
                /// <summary>
                /// The visitor's Guid is the only member of this payload.
                /// </summary>
                public Guid VisitorId { get; set; }
            }
        }

        public class SetSignInDesktopUser
        {
            public class ClientRequest : ClientRequestBase
            {
                /// <summary>
                /// Builds its GET path the same way as GetSignInMobileCredentials, inserting the
                /// token pair verbatim.
                /// </summary>
                public ClientRequest(string tokenParam, string tokenValue) : base(
                    $"/Users/SetSignInDesktopUser?{tokenParam}={tokenValue}", HttpMethod.Get)
                {
                }
            }
        }

        public class CheckSignInDesktopUser
        {
            public class ClientRequest : ClientRequestBase
            {
                /// <summary>
                /// Has no fields and no Result type, so only Context is serialized.
                /// </summary>
                public ClientRequest() : base(
                    "/Users/CheckSignInDesktopUser", HttpMethod.Post)
                {
                }
            }
        }

        public class SignOut
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Users/SignOut", HttpMethod.Post)
                {
                }

                /// <summary>
                /// These flags ask sign-out to also clear confirmed emails and phones, and both
                /// default to false.
                /// </summary>
                public bool ClearConfirmedEmails { get; set; }
                public bool ClearConfirmedPhones { get; set; }
            }
        }

        public class ChangePassword
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Users/ChangePassword", HttpMethod.Post)
                {
                }

                /// <summary>
                /// The request sends only the account login and the new password, with no field for
                /// the current password.
                /// </summary>
                public string Login { get; set; }
                public string NewPassword { get; set; }
            }
        }

        public abstract class SignInQrResultBase
        {
            /// <summary>
            /// Holds the QR image as raw bytes, which Newtonsoft.Json writes as a base64 string.
            /// </summary>
            public byte[] ImageData { get; set; }
            /// <summary>
            /// Named as UTC, so compare it with DateTime.UtcNow rather than local time.
            /// </summary>
            public DateTime ExpireUtc { get; set; }
        }

        #region Obsolete

        [Obsolete]
        public class IsUserExists
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Users/IsUserExists", HttpMethod.Post)
                {
                }

                public string Phone { get; set; }
            }
        }

        [Obsolete]
        public class Register
        {
            /// <summary>
            /// Phone, Password and AutoSignIn come from RegisterClientRequestBase, and Email is the
            /// only field added here.
            /// </summary>
            public class ClientRequest : RegisterClientRequestBase
            {
                public ClientRequest() : base("/Users/Register")
                {
                }

                public string Email { get; set; }
            }

            public class Result : RegisterResultBase
            {
            }
        }

        [Obsolete]
        public class RegisterPatient
        {
            /// <summary>
            /// Has the same fields as Register.ClientRequest but posts to the RegisterPatient path.
            /// </summary>
            public class ClientRequest : RegisterClientRequestBase
            {
                public ClientRequest() : base("/Users/RegisterPatient")
                {
                }

                public string Email { get; set; }
            }

            public class Result : RegisterResultBase
            {
            }
        }

        [Obsolete]
        public class Login
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Users/Login", HttpMethod.Post)
                {
                }

                public string Login { get; set; }
                public string Password { get; set; }
            }

            /// <summary>
            /// Id is a string here, unlike the int ids of the content entities.
            /// </summary>
            public class Result
            {
                public string Id { get; set; }
                public string Name { get; set; }
            }
        }

        [Obsolete]
        public class ResetPassword
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Users/ResetPassword", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Sends Login with Password, whereas ChangePassword sends NewPassword.
                /// </summary>
                public string Login { get; set; }
                public string Password { get; set; }
            }
        }

        [Obsolete]
        public abstract class RegisterClientRequestBase : ClientRequestBase
        {
            /// <summary>
            /// Fixes POST for the registration requests, so subclasses pass only the path.
            /// </summary>
            public RegisterClientRequestBase(string endpoint) : base(endpoint, HttpMethod.Post)
            {
            }

            public string Phone { get; set; }
            public string Password { get; set; }
            public bool AutoSignIn { get; set; }
        }

        [Obsolete]
        public abstract class RegisterResultBase
        {
            /// <summary>
            /// Success reports the outcome, and SignInUser holds the user's id and name as strings.
            /// </summary>
            public bool Success { get; set; }
            public SignInUserData SignInUser { get; set; }

            public class SignInUserData
            {
                public string UserId { get; set; }
                public string UserName { get; set; }
            }
        }

        #endregion
    }
}
