/*
 * Defines price lookup requests and the rows they return. Text search, the full list and lookup by
 * codes build on Base.ClientRequestBase with POST and a true flag. The department, section,
 * diagnostic, employee, operation and therapy queries, and the employee exam list, build on
 * Base.ClientPageRequestBase and add one integer id at most. All of them except the exam list
 * reply with PriceItem lists; the exam list returns EmployeeExamPriceItem rows that carry two exam
 * codes and prices per employee.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace Bririvo.Site.Api.Abstractions.Data {
    public class Prices {

        public class SearchPrices {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Prices/SearchPrices", HttpMethod.Post, true) { }
                public string Text { get; set; }
            }

            public class Result : List<PriceItem> { }
        }

        public class GetAllPrices {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Prices/GetAllPrices", HttpMethod.Post, true) { }
            }

            public class Result : List<PriceItem> { }
        }

        public class GetPricesByCodes {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Prices/GetPricesByCodes", HttpMethod.Post, true) { }
                /// <summary>
                /// Declared as IEnumerable&lt;string&gt;, so a deferred LINQ query assigned here is
                /// enumerated only when Newtonsoft serializes the request, and a null value is sent
                /// as JSON null.
                /// </summary>
                public IEnumerable<string> Codes { get; set; }
            }

            public class Result : List<PriceItem> { }
        }

        public class GetPricesByDepartment {

            /// <summary>
            /// Paged requests take their page settings from ClientPageRequestBase; this one and the
            /// ones after it add only a single integer filter id.
            /// </summary>
            public class ClientRequest : Base.ClientPageRequestBase {
                public ClientRequest() : base("/Prices/GetPricesByDepartment", HttpMethod.Post) { }
                public int DepartmentId { get; set; }
            }

            public class Result : List<PriceItem> { }
        }

        public class GetPricesByDepartmentSection {

            public class ClientRequest : Base.ClientPageRequestBase {
                public ClientRequest() : base("/Prices/GetPricesByDepartmentSection", HttpMethod.Post) { }
                public int SectionId { get; set; }
            }

            public class Result : List<PriceItem> { }
        }

        public class GetPricesByDiagnostic {

            public class ClientRequest : Base.ClientPageRequestBase {
                public ClientRequest() : base("/Prices/GetPricesByDiagnostic", HttpMethod.Post) { }
                public int DiagnosticId { get; set; }
            }

            public class Result : List<PriceItem> { }
        }

        public class GetPricesByEmployee {

            public class ClientRequest : Base.ClientPageRequestBase {
                public ClientRequest() : base("/Prices/GetPricesByEmployee", HttpMethod.Post) { }
                public int EmployeeId { get; set; }
            }

            public class Result : List<PriceItem> { }
        }

        public class GetPricesByOperation {

            public class ClientRequest : Base.ClientPageRequestBase {
                public ClientRequest() : base("/Prices/GetPricesByOperation", HttpMethod.Post) { }
                public int OperationId { get; set; }
            }

            public class Result : List<PriceItem> { }
        }

        public class GetPricesByTherapy {

            public class ClientRequest : Base.ClientPageRequestBase {
                public ClientRequest() : base("/Prices/GetPricesByTherapy", HttpMethod.Post) { }
                public int TherapyId { get; set; }
            }

            public class Result : List<PriceItem> { }
        }

        public class GetEmployeeExamPrices {

            /// <summary>
            /// Has no filter field at all; the request carries only what ClientPageRequestBase
            /// supplies.
            /// </summary>
            public class ClientRequest : Base.ClientPageRequestBase {
                public ClientRequest() : base("/Prices/GetEmployeeExamPrices", HttpMethod.Post) { }
            }

            public class Result : List<EmployeeExamPriceItem> { }
        }

        /// <summary>
        /// Shared row type for every price query except the employee exam list.
        /// </summary>
        public class PriceItem {
            public string Code { get; set; }
            public string Name { get; set; }
            public string TypeName { get; set; }
            /// <summary>
            /// Held as a long, while the exam prices in EmployeeExamPriceItem are decimals, so code
            /// that mixes the two must convert between them.
            /// </summary>
            public long Amount { get; set; }
        }

        /// <summary>
        /// Flattens employee, specialization and department names next to two exam code and price
        /// pairs into one row, so each row is self-contained and needs no further lookup.
        /// </summary>
        public class EmployeeExamPriceItem {
            public int EmployeeId { get; set; }
            public string EmployeeLastName { get; set; }
            public string EmployeeFirstName { get; set; }
            public string EmployeeMiddleName { get; set; }
            public int SpecializationId { get; set; }
            public string SpecializationName { get; set; }
            public int DepartmentId { get; set; }
            public string DepartmentName { get; set; }
            public string FirstExamCode { get; set; }
            public decimal FirstExamPrice { get; set; }
            public string SecondExamCode { get; set; }
            public decimal SecondExamPrice { get; set; }
        }
    }
}
