/*
 * Describes the patient section of the site API as request and result types. Each nested operation
 * class holds a ClientRequest, whose constructor fixes an endpoint path under /Patients and the
 * POST method. Where the call returns a list, the operation also holds a Result class that is a
 * List of a shared model type. Most requests inherit PatientRequestBase, which adds PatientId so
 * the caller names the patient; a few derive straight from Base.ClientRequestBase and carry only
 * their own fields. Operations with no Result class leave the reply type to the caller. The
 * GetDemo operations repeat the regular ones under their own paths and reuse the same result
 * types.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Site.Api.Abstractions.Data {
    /// <summary>
    /// Acts only as a namespace-like container: it has no members of its own, and callers reach an
    /// operation as Patients.&lt;Operation&gt;.ClientRequest and Patients.&lt;Operation&gt;.Result.
    /// </summary>
    public class Patients {

        public class GetAvailableContracts {

            /// <summary>
            /// Derives from Base.ClientRequestBase rather than PatientRequestBase, so this request
            /// sends no PatientId; the same holds for GetDemoPatientContract, SwitchCard and
            /// GetDemoPatientQrPassImage.
            /// </summary>
            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Patients/GetAvailableContracts", HttpMethod.Post, true) { }
            }

            /// <summary>
            /// Result types add nothing to List&lt;T&gt;; they exist so each operation has its own
            /// named reply type while the element type stays shared.
            /// </summary>
            public class Result : List<PatientContract> { }
        }

        public class GetDemoPatientContract {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientContract", HttpMethod.Post, true) { }
            }
        }

        public class SwitchCard {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Patients/SwitchCard", HttpMethod.Post, true) { }

                /// <summary>
                /// The Newtonsoft attribute makes PatientCardJsonConverter, not default
                /// property-by-property serialization, decide how Card appears in the request JSON,
                /// so changing PatientCard's shape also means checking that converter.
                /// </summary>
                [Newtonsoft.Json.JsonConverter(typeof(PatientCardJsonConverter))]
                public PatientCard Card { get; set; }

            }
        }

        public class GetPatientDataCategories {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientDataCategories") { }
            }

            public class Result : List<PatientDataCategory> { }
        }

        /// <summary>
        /// Has no Result class; the only input beyond PatientId is the category to mark.
        /// </summary>
        public class UpdateDataCategoryViewed {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/UpdateDataCategoryViewed") { }
                /// <summary>
                /// Typed with PatientDataCategoryType, the same kind of value the
                /// PatientDataCategory items from GetPatientDataCategories would describe.
                /// </summary>
                public PatientDataCategoryType CategoryType { get; set; }
            }
        }

        public class GetPatientAcquirings {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientAcquirings") { }
            }

            public class Result : List<PatientAcquiring> { }
        }

        public class GetPatientAppointments {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientAppointments") { }
            }

            public class Result : List<PatientAppointment> { }
        }

        public class GetPatientConsultations {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientConsultations") { }
            }

            public class Result : List<PatientConsultation> { }
        }

        public class GetPatientEndoscopyStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientEndoscopyStudies") { }
            }

            /// <summary>
            /// Endoscopy, functional and ray studies all reply with List&lt;PatientDeviceStudy&gt;,
            /// so one change to that model affects all three operations and their demo
            /// counterparts.
            /// </summary>
            public class Result : List<PatientDeviceStudy> { }
        }

        public class GetPatientEpicrises {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientEpicrises") { }
            }

            public class Result : List<PatientEpicrise> { }
        }

        public class GetPatientFunctionalStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientFunctionalStudies") { }
            }

            public class Result : List<PatientDeviceStudy> { }
        }

        public class GetPatientHistologyStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientHistologyStudies") { }
            }

            public class Result : List<PatientHistologyStudy> { }
        }

        public class GetPatientLabStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientLabStudies") { }
            }

            public class Result : List<PatientLabStudy> { }
        }

        public class GetPatientManipulations {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientManipulations") { }
            }

            public class Result : List<PatientManipulation> { }
        }

        public class GetPatientOrders {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientOrders") { }

                /// <summary>
                /// Only the regular orders request has this field; GetDemoPatientOrders sends
                /// PatientId alone.
                /// </summary>
                public string PayToken { get; set; }
            }

            public class Result : List<PatientOrder> { }
        }

        public class GetPatientPayments {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientPayments") { }
            }

            public class Result : List<PatientPayment> { }
        }

        public class GetPatientPrescriptions {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientPrescriptions") { }
            }

            public class Result : List<PatientPrescription> { }
        }

        public class GetPatientRayStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientRayStudies") { }
            }

            public class Result : List<PatientDeviceStudy> { }
        }

        public class CancelPatientAppointment {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/CancelPatientAppointment") { }
                /// <summary>
                /// Names the schedule entry to cancel; the operation defines no Result type.
                /// </summary>
                public Guid ScheduleId { get; set; }
            }
        }

        /// <summary>
        /// Demo requests still inherit PatientRequestBase and therefore still carry a PatientId,
        /// unlike GetDemoPatientContract and GetDemoPatientQrPassImage.
        /// </summary>
        public class GetDemoPatientAcquirings {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientAcquirings") { }
            }

            public class Result : List<PatientAcquiring> { }
        }

        public class GetDemoPatientAppointments {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientAppointments") { }
            }

            public class Result : List<PatientAppointment> { }
        }

        public class GetDemoPatientConsultations {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientConsultations") { }
            }

            public class Result : List<PatientConsultation> { }
        }

        public class GetDemoPatientEndoscopyStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientEndoscopyStudies") { }
            }

            public class Result : List<PatientDeviceStudy> { }
        }

        public class GetDemoPatientEpicrises {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientEpicrises") { }
            }

            public class Result : List<PatientEpicrise> { }
        }

        public class GetDemoPatientFunctionalStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientFunctionalStudies") { }
            }

            public class Result : List<PatientDeviceStudy> { }
        }

        public class GetDemoPatientHistologyStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientHistologyStudies") { }
            }

            public class Result : List<PatientHistologyStudy> { }
        }

        public class GetDemoPatientLabStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientLabStudies") { }
            }

            public class Result : List<PatientLabStudy> { }
        }

        public class GetDemoPatientManipulations {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientManipulations") { }
            }

            public class Result : List<PatientManipulation> { }
        }

        public class GetDemoPatientOrders {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientOrders") { }
            }

            public class Result : List<PatientOrder> { }
        }

        public class GetDemoPatientPayments {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientPayments") { }
            }

            public class Result : List<PatientPayment> { }
        }

        public class GetDemoPatientPrescriptions {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientPrescriptions") { }
            }

            public class Result : List<PatientPrescription> { }
        }

        public class GetDemoPatientRayStudies {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientRayStudies") { }
            }

            public class Result : List<PatientDeviceStudy> { }
        }

        /// <summary>
        /// The Pdf operations below take the patient plus one record identifier and define no
        /// Result type.
        /// </summary>
        public class GetPatientConsultationPdf {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientConsultationPdf") { }
                public Guid ConsultationId { get; set; }
            }
        }

        public class GetPatientEndoscopyStudyPdf {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientEndoscopyStudyPdf") { }
                public Guid StudyId { get; set; }
            }
        }

        public class GetPatientEpicrisePdf {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientEpicrisePdf") { }
                public Guid EpicriseId { get; set; }
            }
        }

        public class GetPatientFunctionalStudyPdf {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientFunctionalStudyPdf") { }
                public Guid StudyId { get; set; }
            }
        }

        public class GetPatientHistologyStudyPdf {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientHistologyStudyPdf") { }
                public Guid StudyId { get; set; }
            }
        }

        public class GetPatientLabStudyPdf {

            public class ClientRequest : PatientRequestBase {
                /// <summary>
                /// The path string is written out, not derived from the class name, and here it
                /// reads GetPatientLaboratoryStudyPdf while the class says LabStudy; renaming
                /// either one leaves the other as it is.
                /// </summary>
                public ClientRequest() : base("/Patients/GetPatientLaboratoryStudyPdf") { }
                /// <summary>
                /// Unlike the other Pdf requests, a lab study is picked by name and date rather
                /// than by a Guid.
                /// </summary>
                public string StudyName { get; set; }
                public DateTime StudyDate { get; set; }
            }
        }

        public class GetPatientManipulationPdf {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientManipulationPdf") { }
                public Guid ManipulationId { get; set; }
            }
        }

        public class GetPatientRayStudyPdf {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientRayStudyPdf") { }
                public Guid StudyId { get; set; }
            }
        }

        /// <summary>
        /// Sends only the inherited PatientId.
        /// </summary>
        public class GetPatientQrPassImage {

            public class ClientRequest : PatientRequestBase {
                public ClientRequest() : base("/Patients/GetPatientQrPassImage") { }
            }
        }

        public class GetDemoPatientQrPassImage {

            /// <summary>
            /// Builds its request from Base.ClientRequestBase directly with the same method and
            /// flag, so no PatientId is sent, while the regular QR request carries one.
            /// </summary>
            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Patients/GetDemoPatientQrPassImage", HttpMethod.Post, true) { }
            }
        }

        /// <summary>
        /// Centralises the POST method and the true flag for every patient-scoped request, so
        /// subclasses pass only their path; changing it changes all of them at once.
        /// </summary>
        public abstract class PatientRequestBase : Base.ClientRequestBase {
            public PatientRequestBase(string endpoint) : base(endpoint, HttpMethod.Post, true) { }

            /// <summary>
            /// Inherited by every request built on this base, including the demo ones.
            /// </summary>
            public Guid PatientId { get; set; }
        }
    }
}
