/*
 * Defines requests that read settings, either one by id, a set of ids, or all of those attached to
 * a target string. Every reply is built from SettingItem, whose JSON property names are cut to
 * single letters by Newtonsoft attributes. Renaming a C# property therefore leaves the wire format
 * as it is, while changing an attribute's name breaks the link to whatever produces or reads the
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;

namespace Bririvo.Site.Api.Abstractions.Data {

    public class Settings {

        public class GetSetting {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Settings/GetSetting", HttpMethod.Post, true) { }

                public Guid SettingId { get; set; }
            }

            /// <summary>
            /// Inherits SettingItem rather than wrapping it, so the single-setting reply is one
            /// JSON object with the same short keys, not a list.
            /// </summary>
            public class Result : SettingItem { }
        }

        public class GetSettingsByTarget {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Settings/GetSettingsByTarget", HttpMethod.Post, true) { }

                public string Target { get; set; }
            }

            public class Result : List<SettingItem> { }
        }

        public class GetSettings {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Settings/GetSettings", HttpMethod.Post, true) { }

                /// <summary>
                /// Serialized as a JSON array of Guids; a null collection goes out as JSON null.
                /// </summary>
                public IEnumerable<Guid> SettingIds { get; set; }
            }

            public class Result : List<SettingItem> { }
        }

        /// <summary>
        /// Value and Type are both plain strings; this class does no conversion of Value based on
        /// Type.
        /// </summary>
        public class SettingItem {
            [JsonProperty(PropertyName = "i")]
            public Guid Id { get; set; }

            [JsonProperty(PropertyName = "v")]
            public string Value { get; set; }

            [JsonProperty(PropertyName = "t")]
            public string Type { get; set; }

            /// <summary>
            /// Nullable, so a missing or null "d" key deserializes to null rather than zero.
            /// </summary>
            [JsonProperty(PropertyName = "d")]
            public long? CacheDurationTicks { get; set; }
        }

    }
}
