/*
 * Each method builds a typed client request, passes it to the shared _dataService.GetDataAsync and
 * returns that call's MethodResult unchanged. The four demo methods send an empty request with a
 * 30-day TimeSpan and useCash false. The six per-patient methods set PatientId and pass useCash
 * true with isGettingByPatient true, using either 3 minutes or 6 hours. The caller's refresh flag
 * is forwarded as given in every call. Every await uses ConfigureAwait(false), so the continuation
 * does not need the caller's synchronization context.
 */
using System;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService
{
    public partial class PatientsImpl : IPatients
    {
        /// <summary>
        /// This method takes no patient id and sends a request with no fields set. The result
        /// therefore depends only on the request type and on how GetDataAsync handles refresh.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetDemoPatientOrders.Result>> GetDemoPatientOrders(bool refresh)
        {
            // The two generic arguments fix the request type and the MethodResult type
            // GetDataAsync must produce, so both must match the declared return type. After the
            // request, the TimeSpan, useCash and refresh are passed in this positional order.
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetDemoPatientOrders.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetDemoPatientOrders.Result>>(new Site.Api.Abstractions.Data.Patients.GetDemoPatientOrders.ClientRequest()
                    {
                    },
                    TimeSpan.FromDays(30),
                    useCash: false,
                    refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// This method has the same shape as the orders method: an empty request, a 30-day TimeSpan
        /// and useCash false. Only the request and result types differ.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetDemoPatientPayments.Result>> GetDemoPatientPayments(bool refresh)
        {
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetDemoPatientPayments.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetDemoPatientPayments.Result>>(new Site.Api.Abstractions.Data.Patients.GetDemoPatientPayments.ClientRequest()
                    {
                    },
                    TimeSpan.FromDays(30),
                    useCash: false,
                    refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// This is a demo variant like orders and payments, with no parameters besides refresh.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetDemoPatientPrescriptions.Result>> GetDemoPatientPrescriptions(bool refresh)
        {
            // The arguments match the other demo calls, so changing the TimeSpan or useCash here
            // makes prescriptions behave differently from its siblings.
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetDemoPatientPrescriptions.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetDemoPatientPrescriptions.Result>>(new Site.Api.Abstractions.Data.Patients.GetDemoPatientPrescriptions.ClientRequest()
                    {
                    },
                    TimeSpan.FromDays(30),
                    useCash: false,
                    refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// This is the last of the four demo methods and is built the same way as the other three.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetDemoPatientRayStudies.Result>> GetDemoPatientRayStudies(bool refresh)
        {
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetDemoPatientRayStudies.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetDemoPatientRayStudies.Result>>(new Site.Api.Abstractions.Data.Patients.GetDemoPatientRayStudies.ClientRequest()
                    {
                    },
                    TimeSpan.FromDays(30),
                    useCash: false,
                    refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// patientId is copied into the request without any check, so Guid.Empty is sent as it is.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientAcquirings.Result>> GetPatientAcquirings(Guid patientId, bool refresh)
        {
            // This call passes useCash true and a 3-minute TimeSpan, plus the named argument
            // isGettingByPatient: true, which none of the demo calls pass.
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetPatientAcquirings.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientAcquirings.Result>>(
                    new Site.Api.Abstractions.Data.Patients.GetPatientAcquirings.ClientRequest()
                    {
                        PatientId = patientId,
                    },
                    TimeSpan.FromMinutes(3),
                    useCash: true,
                    refresh,
                    isGettingByPatient: true)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Appointments use the same settings as acquirings: PatientId, a 3-minute TimeSpan,
        /// useCash true and isGettingByPatient true.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientAppointments.Result>> GetPatientAppointments(Guid patientId, bool refresh)
        {
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetPatientAppointments.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientAppointments.Result>>(
                    new Site.Api.Abstractions.Data.Patients.GetPatientAppointments.ClientRequest()
                    {
                        PatientId = patientId,
                    },
                    TimeSpan.FromMinutes(3),
                    useCash: true,
                    refresh,
                    isGettingByPatient: true)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Consultations pass 6 hours instead of 3 minutes, which is the only argument that differs
        /// from the appointments call.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientConsultations.Result>> GetPatientConsultations(Guid patientId, bool refresh)
        {
            // This call pairs TimeSpan.FromHours(6) with useCash true; refresh is still forwarded
            // positionally ahead of the named isGettingByPatient.
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetPatientConsultations.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientConsultations.Result>>(
                new Site.Api.Abstractions.Data.Patients.GetPatientConsultations.ClientRequest()
                {
                    PatientId = patientId,
                },
                TimeSpan.FromHours(6),
                useCash: true,
                refresh,
                isGettingByPatient: true)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Data categories use the 3-minute TimeSpan, like acquirings and appointments.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientDataCategories.Result>> GetPatientDataCategories(Guid patientId, bool refresh)
        {
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetPatientDataCategories.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientDataCategories.Result>>(
                    new Site.Api.Abstractions.Data.Patients.GetPatientDataCategories.ClientRequest()
                    {
                        PatientId = patientId,
                    },
                    TimeSpan.FromMinutes(3),
                    useCash: true,
                    refresh,
                    isGettingByPatient: true)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Endoscopy studies use the 6-hour TimeSpan, like consultations and epicrises.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientEndoscopyStudies.Result>> GetPatientEndoscopyStudies(Guid patientId, bool refresh)
        {
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetPatientEndoscopyStudies.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientEndoscopyStudies.Result>>(
                new Site.Api.Abstractions.Data.Patients.GetPatientEndoscopyStudies.ClientRequest()
                {
                    PatientId = patientId,
                },
                TimeSpan.FromHours(6),
                useCash: true,
                refresh,
                isGettingByPatient: true)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Epicrises follow the same per-patient pattern, with PatientId set and a 6-hour TimeSpan.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientEpicrises.Result>> GetPatientEpicrises(Guid patientId, bool refresh)
        {
            // As in each method here, the awaited MethodResult is returned directly, so any
            // failure carried in it reaches the caller unchanged.
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.GetPatientEpicrises.ClientRequest,
                    MethodResult<Site.Api.Abstractions.Data.Patients.GetPatientEpicrises.Result>>(
                new Site.Api.Abstractions.Data.Patients.GetPatientEpicrises.ClientRequest()
                {
                    PatientId = patientId,
                },
                TimeSpan.FromHours(6),
                useCash: true,
                refresh,
                isGettingByPatient: true)
                .ConfigureAwait(false);
        }
    }
}
