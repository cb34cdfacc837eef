/*
 * Serves the demo-patient reads for the patients part of the mobile data service. Each of the ten
 * methods forwards to the enclosing service's shared generic GetDataAsync and names the request
 * and result types through its type arguments. Every request is a new default ClientRequest, so
 * the only input a caller supplies is the refresh flag, which each method passes straight through.
 * The methods differ only in those types and in the time span they hand over: appointments and
 * orders pass six hours, and the other eight pass thirty days. No method depends on another, so
 * they can be called in any order.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Bririvo.Common;
using Bririvo.Services.Acquiring.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Passes.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Visitors.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Auth;
using static Bririvo.Site.Api.Abstractions.Data.Passes;
using static Bririvo.Site.Api.Abstractions.Data.Patients;
using Bririvo.Services.Net.Mobile.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService : IDataService
    {
        public partial class PatientsImpl : IPatients
        {
            /// <summary>
            /// Passes a default request, a thirty-day span, false, and then the caller's refresh
            /// flag. The MethodResult from GetDataAsync is returned as it is, and nothing is
            /// checked or changed here.
            /// </summary>
            public async Task<MethodResult<GetDemoPatientAcquirings.Result>> GetDemoPatientAcquiringsAsync(bool refresh)
            {
                // ConfigureAwait(false) lets the continuation resume without the captured
                // synchronization context. The step after it only returns the value, so nothing
                // here needs that context.
                var r = await _dataService.GetDataAsync<GetDemoPatientAcquirings.ClientRequest, MethodResult<GetDemoPatientAcquirings.Result>>(new(), TimeSpan.FromDays(30),
                    false, refresh).ConfigureAwait(false);
                return r;
            }

            public async Task<MethodResult<GetDemoPatientAppointments.Result>> GetDemoPatientAppointmentsAsync(bool refresh)
            {
                // Appointments pass a six-hour span rather than thirty days. Changing this value
                // affects only this read.
                var r = await _dataService.GetDataAsync<GetDemoPatientAppointments.ClientRequest, MethodResult<GetDemoPatientAppointments.Result>>(new(), TimeSpan.FromHours(6),
                    false, refresh).ConfigureAwait(false);
                return r;
            }

            public async Task<MethodResult<GetDemoPatientConsultations.Result>> GetDemoPatientConsultationsAsync(bool refresh)
            {
                var r = await _dataService.GetDataAsync<GetDemoPatientConsultations.ClientRequest, MethodResult<GetDemoPatientConsultations.Result>>(new(), TimeSpan.FromDays(30),
                    false, refresh).ConfigureAwait(false);
                return r;
            }

            public async Task<MethodResult<GetDemoPatientEndoscopyStudies.Result>> GetDemoPatientEndoscopyStudiesAsync(bool refresh)
            {
                // The third argument is the constant false in every method here, and only refresh
                // varies per call. Callers therefore cannot change that argument through this
                // class.
                var r = await _dataService.GetDataAsync<GetDemoPatientEndoscopyStudies.ClientRequest, MethodResult<GetDemoPatientEndoscopyStudies.Result>>(new(), TimeSpan.FromDays(30),
                    false, refresh).ConfigureAwait(false);
                return r;
            }

            public async Task<MethodResult<GetDemoPatientEpicrises.Result>> GetDemoPatientEpicrisesAsync(bool refresh)
            {
                var r = await _dataService.GetDataAsync<GetDemoPatientEpicrises.ClientRequest, MethodResult<GetDemoPatientEpicrises.Result>>(new(), TimeSpan.FromDays(30),
                    false, refresh).ConfigureAwait(false);
                return r;
            }

            public async Task<MethodResult<GetDemoPatientFunctionalStudies.Result>> GetDemoPatientFunctionalStudiesAsync(bool refresh)
            {
                // Each method builds its request with new(), so the request always carries its
                // type's default values. Adding per-patient input would mean changing this call
                // and the method signature.
                var r = await _dataService.GetDataAsync<GetDemoPatientFunctionalStudies.ClientRequest, MethodResult<GetDemoPatientFunctionalStudies.Result>>(new(), TimeSpan.FromDays(30),
                    false, refresh).ConfigureAwait(false);
                return r;
            }

            public async Task<MethodResult<GetDemoPatientHistologyStudies.Result>> GetDemoPatientHistologyStudiesAsync(bool refresh)
            {
                var r = await _dataService.GetDataAsync<GetDemoPatientHistologyStudies.ClientRequest, MethodResult<GetDemoPatientHistologyStudies.Result>>(new(), TimeSpan.FromDays(30),
                    false, refresh).ConfigureAwait(false);
                return r;
            }

            public async Task<MethodResult<GetDemoPatientLabStudies.Result>> GetDemoPatientLabStudiesAsync(bool refresh)
            {
                var r = await _dataService.GetDataAsync<GetDemoPatientLabStudies.ClientRequest, MethodResult<GetDemoPatientLabStudies.Result>>(new(), TimeSpan.FromDays(30),
                    false, refresh).ConfigureAwait(false);
                return r;
            }

            public async Task<MethodResult<GetDemoPatientManipulations.Result>> GetDemoPatientManipulationsAsync(bool refresh)
            {
                var r = await _dataService.GetDataAsync<GetDemoPatientManipulations.ClientRequest, MethodResult<GetDemoPatientManipulations.Result>>(new(), TimeSpan.FromDays(30),
                    false, refresh).ConfigureAwait(false);
                return r;
            }

            public async Task<MethodResult<GetDemoPatientOrders.Result>> GetDemoPatientOrdersAsync(bool refresh)
            {
                // Orders share the six-hour span with appointments, while the remaining eight
                // methods use thirty days.
                var r = await _dataService.GetDataAsync<GetDemoPatientOrders.ClientRequest, MethodResult<GetDemoPatientOrders.Result>>(new(), TimeSpan.FromHours(6),
                    false, refresh).ConfigureAwait(false);
                return r;
            }
        }
    }
}
