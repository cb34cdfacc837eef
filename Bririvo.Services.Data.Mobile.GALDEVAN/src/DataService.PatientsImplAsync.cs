/*
 * Fetches a patient's medical and billing records through the enclosing DataService's generic
 * GetDataAsync. Each PatientsImpl method follows the same path: it builds a typed ClientRequest
 * that carries the patient id, passes it to GetDataAsync along with a TimeSpan, two fixed true
 * flags and the caller's refresh flag, and returns the MethodResult as received. Payments is the
 * only query given a three-minute span; every other query gets six hours. PricesImpl only stores
 * the DataService it is constructed with.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Acquiring.Abstractions;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Net.Mobile.Abstractions;
using Bririvo.Services.Passes.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Visitors.Abstractions;
using Bririvo.Site.Api.Abstractions.Data;
using static Bririvo.Site.Api.Abstractions.Data.Patients;
using static Bririvo.Site.Api.Abstractions.Data.Visitors;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService : IDataService
    {
        public partial class PatientsImpl : IPatients
        {
            /// <summary>
            /// The other single-id queries below follow this same pattern, differing only in their
            /// request and result types. The MethodResult comes back unchanged, with no check of
            /// its outcome, so callers must inspect it themselves. The refresh argument goes
            /// straight through to GetDataAsync.
            /// </summary>
            public async Task<MethodResult<GetPatientEpicrises.Result>> GetPatientEpicrisesAsync(Guid patientId, bool refresh)
            {
                var request = new GetPatientEpicrises.ClientRequest { PatientId = patientId };
                // ConfigureAwait(false) lets the continuation run without returning to the
                // captured synchronization context. Because of this, code added after the await
                // must not assume it is on the UI thread.
                var result = await _dataService.GetDataAsync<GetPatientEpicrises.ClientRequest, MethodResult<GetPatientEpicrises.Result>>(request, TimeSpan.FromHours(6), true, refresh, true).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetPatientFunctionalStudies.Result>> GetPatientFunctionalStudiesAsync(Guid patientId, bool refresh)
            {
                var request = new GetPatientFunctionalStudies.ClientRequest { PatientId = patientId };
                var result = await _dataService.GetDataAsync<GetPatientFunctionalStudies.ClientRequest, MethodResult<GetPatientFunctionalStudies.Result>>(request, TimeSpan.FromHours(6), true, refresh, true).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetPatientHistologyStudies.Result>> GetPatientHistologyStudiesAsync(Guid patientId, bool refresh)
            {
                var request = new GetPatientHistologyStudies.ClientRequest { PatientId = patientId };
                var result = await _dataService.GetDataAsync<GetPatientHistologyStudies.ClientRequest, MethodResult<GetPatientHistologyStudies.Result>>(request, TimeSpan.FromHours(6), true, refresh, true).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetPatientLabStudies.Result>> GetPatientLabStudiesAsync(Guid patientId, bool refresh)
            {
                var request = new GetPatientLabStudies.ClientRequest { PatientId = patientId };
                var result = await _dataService.GetDataAsync<GetPatientLabStudies.ClientRequest, MethodResult<GetPatientLabStudies.Result>>(request, TimeSpan.FromHours(6), true, refresh, true).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetPatientManipulations.Result>> GetPatientManipulationsAsync(Guid patientId, bool refresh)
            {
                var request = new GetPatientManipulations.ClientRequest { PatientId = patientId };
                var result = await _dataService.GetDataAsync<GetPatientManipulations.ClientRequest, MethodResult<GetPatientManipulations.Result>>(request, TimeSpan.FromHours(6), true, refresh, true).ConfigureAwait(false);
                return result;
            }

            /// <summary>
            /// This is the only query with a second input. A null payToken is not rejected here; it
            /// is copied into the request as null.
            /// </summary>
            public async Task<MethodResult<GetPatientOrders.Result>> GetPatientOrdersAsync(Guid patientId, string? payToken, bool refresh)
            {
                // The request carries both PatientId and PayToken, so GetDataAsync receives both.
                // Two calls for the same patient with different tokens therefore send different
                // requests.
                var request = new GetPatientOrders.ClientRequest { PatientId = patientId, PayToken = payToken };
                var result = await _dataService.GetDataAsync<GetPatientOrders.ClientRequest, MethodResult<GetPatientOrders.Result>>(request, TimeSpan.FromHours(6), true, refresh, true).ConfigureAwait(false);
                return result;
            }


            /// <summary>
            /// Payments passes a TimeSpan of three minutes instead of the six hours used by every
            /// other query in this class.
            /// </summary>
            public async Task<MethodResult<GetPatientPayments.Result>> GetPatientPaymentsAsync(Guid patientId, bool refresh)
            {
                var request = new GetPatientPayments.ClientRequest { PatientId = patientId };
                // Aside from the span and the types, the arguments match the other queries: true,
                // the caller's refresh flag, true.
                var result = await _dataService.GetDataAsync<GetPatientPayments.ClientRequest, MethodResult<GetPatientPayments.Result>>(request, TimeSpan.FromMinutes(3), true, refresh, true).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetPatientPrescriptions.Result>> GetPatientPrescriptionsAsync(Guid patientId, bool refresh)
            {
                var request = new GetPatientPrescriptions.ClientRequest { PatientId = patientId };
                var result = await _dataService.GetDataAsync<GetPatientPrescriptions.ClientRequest, MethodResult<GetPatientPrescriptions.Result>>(request, TimeSpan.FromHours(6), true, refresh, true).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetPatientRayStudies.Result>> GetPatientRayStudiesAsync(Guid patientId, bool refresh)
            {
                var request = new GetPatientRayStudies.ClientRequest { PatientId = patientId };
                var result = await _dataService.GetDataAsync<GetPatientRayStudies.ClientRequest, MethodResult<GetPatientRayStudies.Result>>(request, TimeSpan.FromHours(6), true, refresh, true).ConfigureAwait(false);
                return result;
            }
        }

        public partial class PricesImpl : IPrices
        {
            /// <summary>
            /// This is the service that PricesImpl's calls are meant to go through. It is assigned
            /// only in the constructor.
            /// </summary>
            DataService _dataService;

            /// <summary>
            /// The dataService argument is stored without a null check. A null argument would
            /// surface only when the field is first used.
            /// </summary>
            public PricesImpl(DataService dataService)
            {
                _dataService = dataService;
            }
        }
    }
}
