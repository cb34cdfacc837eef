/*
 * Defines requests for the /Pdf endpoints that take a source given as a URL or as HTML text.
 * SendToUserEmail also adds the subject and body of a mail. All three share PdfClientRequestBase,
 * which adds a FileName with a preset default and always passes true as the last constructor
 * argument.
 */
using System.Net.Http;

namespace Bririvo.Site.Api.Abstractions.Data {
    public class Pdf {

        public class FromUrl {

            public class ClientRequest : PdfClientRequestBase {
                public ClientRequest() : base("/Pdf/FromUrl", HttpMethod.Post) { }
                public string Url { get; set; }
            }
        }

        public class FromHtml {

            public class ClientRequest : PdfClientRequestBase {
                public ClientRequest() : base("/Pdf/FromHtml", HttpMethod.Post) { }
                public string Html { get; set; }
            }
        }

        public class SendToUserEmail {

            public class ClientRequest : PdfClientRequestBase {
                public ClientRequest() : base("/Pdf/SendToUserEmail", HttpMethod.Post) { }
                public string Url { get; set; }
                public string EmailSubject { get; set; }
                public string EmailBody { get; set; }
                public bool EmailIsHtml { get; set; }
            }
        }

        /// <summary>
        /// Unlike PatientRequestBase, this base lets each subclass choose the HTTP method, though
        /// all three shown pass Post.
        /// </summary>
        public abstract class PdfClientRequestBase : Base.ClientRequestBase {
            /// <summary>
            /// The initializer runs for every instance before any caller assignment, so FileName is
            /// never null unless a caller sets it to null.
            /// </summary>
            public string FileName { get; set; } = "Файл.pdf";
            public PdfClientRequestBase(string endpoint, HttpMethod method) : base(endpoint, method, true) { }
        }
    }
}
