/*
 * Describes the request and response shapes for the employee endpoints of the site API, with one
 * nested container per endpoint. Each ClientRequest passes its route, HttpMethod.Post and
 * useResponseCaching: true to ClientRequestBase, and each Result is what the reply maps to, in
 * most cases a list of EmployeeItem. EmployeeItem and EmployeeWithAppointmentItem share the id,
 * name, position and image fields of EmployeeItemBase. The two schedule endpoints each define a
 * compact form and a pair of ConvertResult methods that turn items into comma-joined strings timed
 * in minutes from one reference moment, and back. GetEmployeeImageUrl builds sized image links on
 * the client side.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Bririvo.Common.Extensions;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data
{
    public class Employees
    {
        public class GetEmployeeDetails
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeeDetails", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int EmployeeId { get; set; }
            }

            /// <summary>
            /// Detail reply for one employee: EmployeeItem plus a description flag, a nullable
            /// gallery id and counts of linked opinions, operations, articles and videos, which
            /// fill the description and gallery interfaces.
            /// </summary>
            public class Result : EmployeeItem, IApiEntityWithDescription, IApiEntityWithImageGallery
            {
                public bool HasDescription { get; set; }
                public  Guid? ImageGalleryId { get; set; }
                public int OpinionCount { get; set; }
                public int OperationCount { get; set; }
                public int ArticleCount { get; set; }
                public int VideoCount { get; set; }
            }
        }

        public class GetEmployeeImageUrl
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeeImageUrl", HttpMethod.Post, useResponseCaching: true)
                {
                }

                /// <summary>
                /// Both identifiers are nullable, and this class does not check that either one is
                /// set.
                /// </summary>
                public int? EmployeeId { get; set; }
                public Guid? EmployeeUid { get; set; }
            }

            public class Result
            {
                public Uri ImageUrl { get; set; }

                /// <summary>
                /// Adds the size and resize mode as a query string to ImageUrl, or returns null
                /// when ImageUrl is null. For width 100, height 120 and resizeMode crop, the link
                /// ends in ?width=100&amp;height=120&amp;resizeMode=crop.
                /// </summary>
                public Uri GetImageUrl(int width, int height, string resizeMode)
                    => ImageUrl == null ? null : new Uri($"{ImageUrl}?width={width}&height={height}&resizeMode={resizeMode}");
            }
        }

        public class GetEmployees
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployees", HttpMethod.Post, useResponseCaching: true)
                {   
                }

                /// <summary>
                /// Unlike the schedule requests, which take int[], this property accepts any
                /// sequence of ids.
                /// </summary>
                public IEnumerable<int> EmployeeIds { get; set; }
            }

            public class Result : List<EmployeeItem>
            {
            }
        }

        public class GetEmployeesByDepartment
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeesByDepartment", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int DepartmentId { get; set; }
            }

            public class Result : List<EmployeeItem>
            {
            }
        }

        public class GetEmployeesBoundToDepartment
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeesBoundToDepartment", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int DepartmentId { get; set; }
            }

            public class Result : List<EmployeeItem>
            {
            }
        }

        public class GetEmployeesByDepartmentSection
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeesByDepartmentSection", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int SectionId { get; set; }
            }

            public class Result : List<EmployeeItem>
            {
            }
        }

        public class GetEmployeesByOperation
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeesByOperation", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int OperationId { get; set; }
            }

            public class Result : List<EmployeeItem>
            {
            }
        }

        public class GetEmployeesByOpinion
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeesByOpinion", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int OpinionId { get; set; }
            }

            public class Result : List<EmployeeItem>
            {
            }
        }

        public class GetEmployeesBySpecializationForCheckUp
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeesBySpecializationForCheckUp", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int SpecializationId { get; set; }
            }

            public class Result : List<EmployeeItem>
            {
            }
        }

        public class GetEmployeesByVideo
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeesByVideo", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int VideoId { get; set; }
            }

            public class Result : List<EmployeeItem>
            {
            }
        }

        public class GetEmployeeAuthorsByArticle
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeeAuthorsByArticle", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int ArticleId { get; set; }
            }

            public class Result : List<EmployeeItem>
            {
            }
        }

        public class GetEmployeeIdsHavingSchedules
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeeIdsHavingSchedules", HttpMethod.Post, useResponseCaching: true)
                {
                }

                /// <summary>
                /// IsAvailable is a plain bool that defaults to false, while IsTele is nullable and
                /// starts as null.
                /// </summary>
                public bool IsAvailable { get; set; }
                public bool? IsTele { get; set; }
            }

            /// <summary>
            /// The reply is a bare list of employee ids, not full items.
            /// </summary>
            public class Result : List<int>
            {
            }
        }

        public class GetEmployeeSchedules
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeeSchedules", HttpMethod.Post, useResponseCaching: true)
                {
                }

                /// <summary>
                /// Asks for several employees at once; each returned item carries its own
                /// EmployeeId.
                /// </summary>
                public int[] EmployeeIds { get; set; }
            }

            public class Result : List<EmployeeScheduleItem>
            {
            }

            /// <summary>
            /// Compact wire form of Result, with five fields per slot where the diagnostics
            /// schedule form has four.
            /// </summary>
            public class CompressedResult
            {
                /// <summary>
                /// Seconds and finer parts are dropped and Kind is kept, so 10:07:42.5 UTC becomes
                /// 10:07:00 UTC.
                /// </summary>
                public CompressedResult(DateTime referenceDate)
                    => ReferenceDate = new DateTime(referenceDate.Year, referenceDate.Month, referenceDate.Day, referenceDate.Hour, referenceDate.Minute, 0, referenceDate.Kind);

                [JsonProperty(PropertyName = "r")]
                public DateTime ReferenceDate { get; }

                [JsonProperty(PropertyName = "i")]
                // id,start,duration,isAvailable,isTele
                public List<string> Items { get; } = new List<string>();
            }

            /// <summary>
            /// Decodes the compact form. With reference 10:00, the item "7,90,30,1,0" gives
            /// EmployeeId 7 from 11:30 to 12:00, available and not tele.
            /// </summary>
            public static Result ConvertResult(CompressedResult compressed)
            {
                var result = new Result();

                foreach (var item in compressed.Items)
                {
                    // Each item needs at least five fields; a shorter one throws
                    // IndexOutOfRangeException.
                    var fields = item.Split(',');
                    var id = int.Parse(fields[0]);
                    // An offset may be negative; int.Parse rejects a fractional value such as 12.5
                    // with FormatException.
                    var fromDate = compressed.ReferenceDate.AddMinutes(int.Parse(fields[1]));
                    // The end is counted from the start, not from the reference.
                    var toDate = fromDate.AddMinutes(int.Parse(fields[2]));
                    var isAvailable = fields[3] == "1";
                    // As with availability, only the exact text 1 sets IsTele.
                    var isTele = fields[4] == "1";

                    result.Add(new EmployeeScheduleItem
                    {
                        EmployeeId = id,
                        FromDate = fromDate,
                        ToDate = toDate,
                        IsAvailable = isAvailable,
                        IsTele = isTele,
                    });
                }
                return result;
            }

            /// <summary>
            /// Encodes a Result, using the current UTC time cut to the minute as reference and
            /// writing each boolean as 1 or 0.
            /// </summary>
            public static CompressedResult ConvertResult(Result result)
            {
                var compressed = new CompressedResult(DateTime.UtcNow);
                // The field order must match the decoder above (id, start, length, availability,
                // tele), because the decoder reads the fields by position.
                foreach (var item in result)
                    compressed.Items.Add($"{item.EmployeeId},{(item.FromDate - compressed.ReferenceDate).TotalMinutes},{(item.ToDate - item.FromDate).TotalMinutes},{(item.IsAvailable ? 1 : 0)},{(item.IsTele ? 1 : 0)}");
                return compressed;
            }
        }

        public class GetEmployeeSchedulesForCheckUp
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeeSchedulesForCheckUp", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int[] EmployeeIds { get; set; }
            }

            public class Result : List<EmployeeScheduleForCheckUpItem>
            {
            }

            /// <summary>
            /// Carries only an id and a start offset per slot, since EmployeeScheduleForCheckUpItem
            /// has no end time or flags.
            /// </summary>
            public class CompressedResult
            {
                public CompressedResult(DateTime referenceDate)
                    => ReferenceDate = new DateTime(referenceDate.Year, referenceDate.Month, referenceDate.Day, referenceDate.Hour, referenceDate.Minute, 0, referenceDate.Kind);

                [JsonProperty(PropertyName = "r")]
                public DateTime ReferenceDate { get; }

                [JsonProperty(PropertyName = "i")]
                // id,start
                public List<string> Items { get; } = new List<string>();
            }

            /// <summary>
            /// Reads two fields per item. With reference 10:00, "7,45" gives employee 7 at 10:45;
            /// extra fields are ignored, and fewer than two throw IndexOutOfRangeException.
            /// </summary>
            public static Result ConvertResult(CompressedResult compressed)
            {
                var result = new Result();

                foreach (var item in compressed.Items)
                {
                    var fields = item.Split(',');
                    var id = int.Parse(fields[0]);
                    var fromDate = compressed.ReferenceDate.AddMinutes(int.Parse(fields[1]));

                    result.Add(new EmployeeScheduleForCheckUpItem
                    {
                        EmployeeId = id,
                        FromDate = fromDate,
                    });
                }
                return result;
            }

            /// <summary>
            /// Encodes each slot as its id and its start offset in minutes from the current UTC
            /// minute; nothing else is kept.
            /// </summary>
            public static CompressedResult ConvertResult(Result result)
            {
                var compressed = new CompressedResult(DateTime.UtcNow);
                foreach (var item in result)
                    compressed.Items.Add($"{item.EmployeeId},{(item.FromDate - compressed.ReferenceDate).TotalMinutes}");
                return compressed;
            }
        }

        public class GetEmployeesWithAppointmentByDepartmentSection
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Employees/GetEmployeesWithAppointmentByDepartmentSection", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int SectionId { get; set; }
            }

            public class Result : List<EmployeeWithAppointmentItem>
            {
            }
        }

        /// <summary>
        /// Adds a doctor flag and a department id to the fields of EmployeeItemBase.
        /// </summary>
        public class EmployeeItem : EmployeeItemBase
        {
            public bool IsDoctor { get; set; }
            public int DepartmentId { get; set; }
        }

        public class EmployeeWithAppointmentItem : EmployeeItemBase
        {
            /// <summary>
            /// Prices come as nullable min/max pairs for a first and a second exam, so any bound
            /// may be absent.
            /// </summary>
            public long? FirstExamMinPrice { get; set; }
            public long? FirstExamMaxPrice { get; set; }
            public long? SecondExamMinPrice { get; set; }
            public long? SecondExamMaxPrice { get; set; }

            public DateTime? NearestAvailableSchedule { get; set; }
            public int TotalScheduleDays { get; set; }
            public bool IsTele { get; set; }
            public string PolyBoardSchedule { get; set; }
            public string PolyBoardLocationText { get; set; }
        }

        /// <summary>
        /// Shared base for employee items; Title maps to FullName and Subtitle maps to Position.
        /// </summary>
        public abstract class EmployeeItemBase : IApiEntityWithImage, IApiEntityWithTitle
        {
            public int Id { get; set; }
            public string LastName { get; set; }
            public string FirstName { get; set; }
            public string MiddleName { get; set; }
            public string Position { get; set; }
            public Uri ImageUrl { get; set; }

            /// <summary>
            /// Json.NET skips this property, and it is rebuilt on every read as last, first and
            /// middle name joined by spaces; a null MiddleName leaves a trailing space.
            /// </summary>
            [JsonIgnore]
            public string FullName => $"{LastName} {FirstName} {MiddleName}";
            /// <summary>
            /// Also left out of JSON; the formatting comes from TextExtensions.GetShortName.
            /// </summary>
            [JsonIgnore]
            public string ShortName => TextExtensions.GetShortName(LastName, FirstName, MiddleName);

            /// <summary>
            /// Explicit implementations, reachable only through an IApiEntityWithTitle reference.
            /// </summary>
            string IApiEntityWithTitle.Title => FullName;
            string IApiEntityWithTitle.Subtitle => Position;
        }

        public class EmployeeScheduleItem : ScheduleItemBase
        {
            public int EmployeeId { get; set; }
            /// <summary>
            /// Set from the fifth compact field when decoding and written as 1 or 0 when encoding.
            /// </summary>
            public bool IsTele { get; set; }
        }

        /// <summary>
        /// Has no base class and holds only a start time, matching the two-field compact form.
        /// </summary>
        public class EmployeeScheduleForCheckUpItem
        {
            public int EmployeeId { get; set; }
            public DateTime FromDate { get; set; }
        }
    }
}
