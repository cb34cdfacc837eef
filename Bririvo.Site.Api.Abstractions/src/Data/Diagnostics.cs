/*
 * Describes the request and response shapes for the diagnostics endpoints of the site API, with
 * one nested container per endpoint. Each ClientRequest passes its route, HttpMethod.Post and
 * useResponseCaching: true to ClientRequestBase, and carries the id to filter by as a plain
 * property. Each Result is the type a reply maps to, in most cases a list of DiagnosticItem.
 * GetDiagnosticSchedules also has a compact form: a pair of ConvertResult methods turns schedule
 * items into comma-joined strings timed in minutes from one reference moment, and turns those
 * strings back into items.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data
{
    public class Diagnostics
    {
        /// <summary>
        /// Details for one diagnostic chosen by DiagnosticId; the Result adds nothing to what
        /// MethodDetailsItemBase already holds.
        /// </summary>
        public class GetDiagnosticDetails
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnosticDetails", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int DiagnosticId { get; set; }
            }

            public class Result : MethodDetailsItemBase
            {
            }
        }

        public class GetDiagnostics
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnostics", HttpMethod.Post, useResponseCaching: true)
                {
                }
            }

            /// <summary>
            /// Deriving from List&lt;T&gt; lets Json.NET read the reply as a JSON array while each
            /// endpoint keeps its own named type.
            /// </summary>
            public class Result : List<DiagnosticItem>
            {
            }
        }

        public class GetDiagnosticsByArticle
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnosticsByArticle", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int ArticleId { get; set; }
            }

            public class Result : List<DiagnosticItem>
            {
            }
        }

        public class GetDiagnosticsByDepartment
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnosticsByDepartment", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int DepartmentId { get; set; }
            }

            public class Result : List<DiagnosticItem>
            {
            }
        }

        public class GetDiagnosticsByDepartmentSection
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnosticsByDepartmentSection", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int SectionId { get; set; }
            }

            public class Result : List<DiagnosticItem>
            {
            }
        }

        public class GetDiagnosticsByDisease
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnosticsByDisease", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int DiseaseId { get; set; }
            }

            public class Result : List<DiagnosticItem>
            {
            }
        }

        public class GetDiagnosticsByEquipment
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnosticsByEquipment", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int EquipmentId { get; set; }
            }

            public class Result : List<DiagnosticItem>
            {
            }
        }

        public class GetDiagnosticsByVideo
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnosticsByVideo", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int VideoId { get; set; }
            }

            public class Result : List<DiagnosticItem>
            {
            }
        }

        public class GetDiagnosticSchedules
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnosticSchedules", HttpMethod.Post, useResponseCaching: true)
                {
                }

                /// <summary>
                /// Asks for several diagnostics at once; every returned DiagnosticScheduleItem
                /// names its own DiagnosticId, so slots for different ids come back in one flat
                /// list.
                /// </summary>
                public int[] DiagnosticIds { get; set; }
            }

            public class Result : List<DiagnosticScheduleItem>
            {
            }

            /// <summary>
            /// Compact wire form of Result: one reference time plus one string per slot, so dates
            /// and property names are not written out again for every item.
            /// </summary>
            public class CompressedResult
            {
                /// <summary>
                /// Seconds and finer parts are dropped and Kind is kept, so 10:07:42.5 UTC becomes
                /// 10:07:00 UTC and every offset counts from a whole minute.
                /// </summary>
                public CompressedResult(DateTime referenceDate)
                    => ReferenceDate = new DateTime(referenceDate.Year, referenceDate.Month, referenceDate.Day, referenceDate.Hour, referenceDate.Minute, 0, referenceDate.Kind);

                /// <summary>
                /// The one-letter JSON names r and i keep the payload short.
                /// </summary>
                [JsonProperty(PropertyName = "r")]
                public DateTime ReferenceDate { get; }

                [JsonProperty(PropertyName = "i")]
                // id,start,duration,isAvailable
                public List<string> Items { get; } = new List<string>();
            }

            /// <summary>
            /// Decodes the compact form. Field 1 is minutes after ReferenceDate and field 2 is the
            /// slot length in minutes; with reference 10:00, the item "7,90,30,1" gives
            /// DiagnosticId 7 from 11:30 to 12:00, available.
            /// </summary>
            public static Result ConvertResult(CompressedResult compressed)
            {
                var result = new Result();

                foreach (var item in compressed.Items)
                {
                    // Each item needs at least four fields; a shorter one throws
                    // IndexOutOfRangeException.
                    var fields = item.Split(',');
                    var id = int.Parse(fields[0]);
                    // An offset may be negative for a slot before the reference; int.Parse rejects
                    // a fractional value such as 12.5 with FormatException.
                    var fromDate = compressed.ReferenceDate.AddMinutes(int.Parse(fields[1]));
                    // The end is measured from the start, not from the reference.
                    var toDate = fromDate.AddMinutes(int.Parse(fields[2]));
                    // Only the exact text 1 counts as available; any other value, including true,
                    // reads as false.
                    var isAvailable = fields[3] == "1";

                    result.Add(new DiagnosticScheduleItem
                    {
                        DiagnosticId = id,
                        FromDate = fromDate,
                        ToDate = toDate,
                        IsAvailable = isAvailable,
                    });
                }
                return result;
            }

            /// <summary>
            /// Encodes a Result for sending, using the current UTC time cut to the minute as
            /// reference. With reference 10:00, a slot for id 7 from 11:30 to 12:00 that is
            /// available becomes "7,90,30,1".
            /// </summary>
            public static CompressedResult ConvertResult(Result result)
            {
                var compressed = new CompressedResult(DateTime.UtcNow);
                // Offsets are taken from compressed.ReferenceDate, the truncated value, rather
                // than from DateTime.UtcNow, so decoding against the same r gives back the same
                // start.
                foreach (var item in result)
                    compressed.Items.Add($"{item.DiagnosticId},{(item.FromDate - compressed.ReferenceDate).TotalMinutes},{(item.ToDate - item.FromDate).TotalMinutes},{(item.IsAvailable ? 1 : 0)}");
                return compressed;
            }
        }

        public class GetDiagnosticsWithAppointment
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diagnostics/GetDiagnosticsWithAppointment", HttpMethod.Post, useResponseCaching: true)
                {
                }
            }

            public class Result : List<DiagnosticWithAppointmentItem>
            {
            }
        }

        public class DiagnosticItem : MethodItemBase
        {
        }

        /// <summary>
        /// FromDate, ToDate and IsAvailable come from ScheduleItemBase, and ConvertResult sets them
        /// there.
        /// </summary>
        public class DiagnosticScheduleItem : ScheduleItemBase
        {
            public int DiagnosticId { get; set; }
        }

        public class DiagnosticWithAppointmentItem : DiagnosticItem
        {
            /// <summary>
            /// Nullable, so a reply may carry no nearest free slot.
            /// </summary>
            public DateTime? NearestAvailableSchedule { get; set; }
            public int TotalScheduleDays { get; set; }
        }
    }
}
