/*
 * Defines the requests for push messaging under /Push: registering or updating a device,
 * deactivating one, adding a test message, and reading sent messages. Most requests name the
 * target app through AppName. Only the paged sendings list declares a Result type, a list of
 * PushMessageSendingItem; the other operations leave their reply type to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Bririvo.Site.Api.Abstractions.Data {
    public class Push {

        public class AddTestPushMessage {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Push/AddTestPushMessage", HttpMethod.Post, true) { }

                /// <summary>
                /// The only input for the test message is the app name; the message content is not
                /// set by the caller.
                /// </summary>
                public string AppName { get; set; }
            }
        }

        public class GetPushMessageSendings {

            /// <summary>
            /// Paged through ClientPageRequestBase and filtered by app name only, with no user
            /// field, unlike GetLatestPushMessageSendingDate.
            /// </summary>
            public class ClientRequest : Base.ClientPageRequestBase {
                public ClientRequest() : base("/Push/GetPushMessageSendings", HttpMethod.Post) { }
                public string AppName { get; set; }
            }

            public class Result : List<PushMessageSendingItem> { }
        }
        
        /// <summary>
        /// Takes both app name and user id and defines no Result class.
        /// </summary>
        public class GetLatestPushMessageSendingDate {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Push/GetLatestPushMessageSendingDate", HttpMethod.Post, true) { }
                public string AppName { get; set; }
                public string UserId { get; set; }
            }
        }
        
        public class CreateOrUpdatePushDevice {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Push/CreateOrUpdatePushDevice", HttpMethod.Post, true) { }
                /// <summary>
                /// Carried as a Guid that the caller supplies together with the device name, OS,
                /// app name and token in one request.
                /// </summary>
                public Guid Id { get; set; }
                public string Name { get; set; }
                public string Os { get; set; }
                public string AppName { get; set; }
                public string Token { get; set; }
            }
        }

        public class DeactivatePushDevice {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Push/DeactivatePushDevice", HttpMethod.Post, true) { }
                /// <summary>
                /// Identifies the device by the same kind of Guid that CreateOrUpdatePushDevice
                /// sends as Id.
                /// </summary>
                public Guid DeviceId { get; set; }
            }
        }
        
        public class PushMessageSendingItem {
            public string Title { get; set; }
            public string Text { get; set; }
            public string ImageUrl { get; set; }
            /// <summary>
            /// Held as plain text; this type does not parse or check its contents.
            /// </summary>
            public string Params { get; set; }
            public DateTime Sent { get; set; }
        }
    }
}
