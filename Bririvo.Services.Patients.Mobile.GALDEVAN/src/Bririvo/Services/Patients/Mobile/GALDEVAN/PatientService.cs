/*
 * Keeps the signed-in user's patient contracts and selected contract in memory and passes the
 * selected contract's Id to the data service for every patient record query.
 * GetCurrentContractAsync picks the contract, loading the list through GetAvailableContractsAsync
 * when needed. The other methods read `_contract` as it stands. Sign-in and user-data messages,
 * switching cards and clearing the contract cache all reset the cached contracts, so the next
 * GetCurrentContractAsync call picks the contract again. Data categories are cached per contract
 * Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Services.Visitors.Mobile.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetAvailableContracts;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientDataCategories;

namespace Bririvo.Services.Patients.Mobile.GALDEVAN
{
    /// <summary>
    /// Registered as a singleton, so the cached contracts and categories live for the whole app
    /// session.
    /// </summary>
    public class PatientService : IPatientService
    {
        private readonly IDataService _dataService;
        private readonly IUserService _userService;
        private readonly IVisitorService _visitorService;

        /// <summary>
        /// Holds the categories per contract Id, so switching contracts keeps each patient's
        /// categories apart; ForceRefreshContracts does not clear it.
        /// </summary>
        private Dictionary<Guid, List<PatientDataCategory>> _dataCategories = [];
        /// <summary>
        /// Stays null until the first load; a failed load leaves it null, and callers then get an
        /// empty list.
        /// </summary>
        private List<PatientContract>? _contracts;
        /// <summary>
        /// The selected contract, set by GetCurrentContractAsync and reset to null by
        /// SwitchCardAsync and ForceRefreshContracts.
        /// </summary>
        private PatientContract? _contract;

        /// <summary>
        /// Each semaphore admits one caller at a time, so overlapping callers wait for one load
        /// instead of querying the server twice; the current-contract semaphore is taken before the
        /// contracts semaphore.
        /// </summary>
        private SemaphoreSlim _getCurrentContractSemaphore = new(1, 1);
        private SemaphoreSlim _getAvailableContractsSemaphore = new(1, 1);

        public PatientService(
            IDataService dataService,
            IUserService userService,
            IVisitorService visitorService)
        {
            _dataService = dataService;
            _userService = userService;
            _visitorService = visitorService;

            // On sign-in or a user data update, demo mode is turned off (a static flag shared by
            // every instance) and both cached contract fields are dropped, so the next query
            // reloads them for the new user.
            WeakReferenceMessenger.Default.Register<UserEventMessage>(
                this,
                (r, m) =>
                {
                    if (m.Value == UserEventMessageType.UserSignedIn ||
                        m.Value == UserEventMessageType.UserDataUpdated)
                    {
                        this.SetIsDemoMode(false);
                        ForceRefreshContracts();
                    }
                });
        }

        public async Task<bool> GetIsPatientAsync()
        {
            // Uses the cached contract when there is one; false when the user is not authenticated
            // or has no contracts.
            var result = await GetCurrentContractAsync(refresh: false)
                .ConfigureAwait(false);

            return result != null;
        }

        public Task<bool> GetIsUserMatchPatientConditionsAsync()
        {
            // Only a confirmed phone is checked: a user with a confirmed phone counts as matching.
            return Task.FromResult(_userService.User?.ConfirmedPhone != null);
        }

        public async Task<PatientContract?> GetCurrentContractAsync(
            bool refresh)
        {
            // Returns null at once for a user who is not signed in, without touching the cache.
            if (!_userService.IsUserAuthenticated)
                return null;

            await _getCurrentContractSemaphore.WaitAsync();
            try
            {
                if (refresh || _contract == null)
                {
                    // Passes on the caller's refresh flag, so a refresh here also reloads the
                    // contract list.
                    List<PatientContract> contracts = await GetAvailableContractsAsync(refresh)
                        .ConfigureAwait(false);

                    var visitor = await _visitorService.GetVisitorAsync()
                        .ConfigureAwait(false);
                    // Prefers the contract whose Id matches the visitor's patient, and otherwise
                    // takes the first one. Example: with contracts [A, B] and visitor patient B, B
                    // is chosen; with no match, A; with an empty list, null.
                    _contract = contracts.FirstOrDefault(o => o.Id == visitor.Patient.Id) ?? contracts.FirstOrDefault();
                }
            }
            catch
            {
                // ignore
            }
            finally
            {
                _getCurrentContractSemaphore.Release();
            }

            return _contract;
        }

        public async Task<List<PatientContract>> GetAvailableContractsAsync(bool refresh)
        {
            await _getAvailableContractsSemaphore.WaitAsync();
            try
            {
                if (refresh || _contracts == null)
                {
                    // Always asks the data service with refresh: true, whatever the caller passed,
                    // once this in-memory list needs loading.
                    MethodResult<Bririvo.Site.Api.Abstractions.Data.Patients.GetAvailableContracts.Result>? result = await _dataService.Patients.GetAvailableContracts(refresh: true)
                        .ConfigureAwait(false);

                    // A null result leaves `_contracts` null, so the next call tries again.
                    _contracts = result?.Data;
                }
            }
            catch
            {
                // ignore
            }
            finally
            {
                _getAvailableContractsSemaphore.Release();
            }

                return _contracts ?? [];
        }

        public async Task<MethodResult<bool>> SwitchCardAsync(PatientCard card)
        {
            MethodResult<bool> result = await _dataService.Patients.SwitchCard(card);
            if (result == null)
            {
                // A null result from the data service becomes a default MethodResult, and the
                // cached contract is kept.
                return new();
            }
            else if (result.Data)
            {
                // Only a successful switch updates the visitor, whose patient Id decides the next
                // contract pick.
                await _visitorService.UpdateVisitorAsync()
                    .ConfigureAwait(false);
            }

            // Clearing only the selected contract makes the next GetCurrentContractAsync pick
            // again from the cached list, using the updated visitor.
            _contract = null;
            return result;
        }

        public async Task<List<PatientDataCategory>> GetDataCategoriesAsync(bool refresh)
        {
            // Reads the selected contract directly, so GetCurrentContractAsync must have set it
            // before this is called.
            Guid patientId = _contract.Id;
            if (refresh ||
                !_dataCategories.ContainsKey(patientId))
            {
                // A null result is stored as an empty list, so later calls without refresh do not
                // query again.
                _dataCategories[patientId] =
                    (await _dataService.Patients.GetPatientDataCategories(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
            }

            return _dataCategories[patientId];
        }

        public async Task<bool> GetIsNewDataAvailableAsync(PatientDataCategoryType categoryType)
        {
            List<PatientDataCategory> categories = await GetDataCategoriesAsync(false)
                .ConfigureAwait(false);

            // True when any category of the given type is marked as holding new data; it reads the
            // cached categories unless they are missing.
            return categories.Where(o => o.Type == categoryType && o.ContainsNewData)
                .Any();
        }

        public async Task UpdateDataCategoryViewedAsync(PatientDataCategoryType categoryType, bool refreshCache)
        {
            Guid patientId = _contract.Id;
            // The server is told first, and then the local copy is brought in line.
            await _dataService.Patients.UpdateDataCategoryViewed(_contract.Id, categoryType).ConfigureAwait(false);

            if (refreshCache)
            {
                // GetDataCategoriesAsync already stores the reloaded list under the same key, so
                // this assignment writes the same list again.
                _dataCategories[patientId] = await GetDataCategoriesAsync(refresh: true)
                    .ConfigureAwait(false);
            }
            else
            {
                // This path requires the categories for this contract to be loaded already; it
                // only stamps LastViewed locally with local time, without a server round trip.
                var category = _dataCategories[patientId].SingleOrDefault(o => o.Type == categoryType);
                if (category != null)
                    category.LastViewed = DateTime.Now;
            }
        }

        public async Task<List<PatientAcquiring>> GetAcquiringsAsync(bool refresh)
        {
            // Each query from here on passes the selected contract's Id and its refresh flag to
            // the data service, and turns a null result into an empty list.
            return (await _dataService.Patients.GetPatientAcquirings(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientAppointment>> GetAppointmentsAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientAppointments(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientConsultation>> GetConsultationsAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientConsultations(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientDeviceStudy>> GetEndoscopyStudiesAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientEndoscopyStudies(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientEpicrise>> GetEpicrisesAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientEpicrises(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientDeviceStudy>> GetFunctionalStudiesAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientFunctionalStudies(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientHistologyStudy>> GetHistologyStudiesAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientHistologyStudies(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientLabStudy>> GetLabStudiesAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientLabStudies(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientManipulation>> GetManipulationsAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientManipulations(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientOrder>> GetOrdersAsync(string? payToken, bool refresh)
        {
            // `payToken` is passed through to the data service as given, null included.
            return (await _dataService.Patients.GetPatientOrders(_contract.Id, payToken, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientPayment>> GetPaymentsAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientPayments(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientPrescription>> GetPrescriptionsAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientPrescriptions(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public async Task<List<PatientDeviceStudy>> GetRayStudiesAsync(bool refresh)
        {
            return (await _dataService.Patients.GetPatientRayStudies(_contract.Id, refresh).ConfigureAwait(false))?.Data ?? [];
        }

        public Task<Uri?> GetEpicrisePdfUriAsync(PatientEpicrise epicrise)
        {
            // - Сервер сам прокидывает файл, прямая ссылка лишь подразумевает использование нашего API
            //  для доступа к файлу, что требует авторизации в api - создавать сложный обработчик
            //  на случай использования Uri исполнителем задания не стали.

            throw new NotImplementedException("Прямая ссылка недоступна. Необходимо использовать " +
                "DataService.Patients.GetPatientEpicrisePdf.");
        }

        public async Task<MethodResult<bool>> CancelAppointmentAsync(Guid scheduleId)
        {
            // The data service's result is returned unchanged; no cache here is cleared.
            var result = await _dataService.Patients.CancelPatientAppointment(_contract.Id, scheduleId)
                .ConfigureAwait(false);

            return result;
        }

        public async Task ClearAppointmentsCacheAsync()
        {
            // Does nothing when no contract is selected.
            if (_contract == null)
                return;

            await _dataService.Patients.DeletePatientAppointmentsFromCache(_contract.Id)
                .ConfigureAwait(false);
        }

        public async Task ClearContractCacheAsync()
        {
            // Clears the data service's stored contracts first, then the in-memory ones, so the
            // next load fetches them again.
            await _dataService.Patients.DeletePatientContractsFromCache()
                .ConfigureAwait(false);

            ForceRefreshContracts();
        }

        public async Task ClearPaymentRelatedCacheAsync()
        {
            if (_contract == null)
                return;

            // Acquirings and payments are removed for the selected contract, then the contract
            // caches are cleared, since payments can change contract data.
            await _dataService.Patients.DeletePatientAcquiringsFromCache(_contract.Id)
                .ConfigureAwait(false);

            await _dataService.Patients.DeletePatientPaymentsFromCache(_contract.Id)
                .ConfigureAwait(false);

            await ClearContractCacheAsync()
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Resets both the contract list and the selected contract; the category cache is kept.
        /// </summary>
        private void ForceRefreshContracts()
        {
            _contracts = null;
            _contract = null;
        }
    }
}
