using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Site.Api.Abstractions.Data.Diagnostics;
using Bririvo.Site.Api.Abstractions.Data.Employees;
using Bririvo.Site.Api.Abstractions.Data.Equipments;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService : IDataService
{
    /// <summary>
    /// Реализация методов класса IEmployees
    /// </summary>
    public partial class EmployeesImpl : IEmployees
    {
        /// <summary>
        /// Получить список врачей отделения
        /// </summary>
        /// <param name="departmentId">Идентификатор отделения</param>
        /// <param name="allowCachedEmployeeList">Возвращать сотрудников из кэша (если есть)</param>
        /// <param name="refresh">Признак принудительного обновления данных с сервера</param>
        public async Task<MethodResult<GetEmployeesByDepartment.Result>> GetEmployeesByDepartment(int departmentId,
            bool allowCachedEmployeeList, bool refresh)
        {
            // One day is used both as the age limit when checking the cached full list and as the
            // lifetime of the per-department request, so the two sources are judged by the same
            // window.
            var timeout = TimeSpan.FromDays(1);

            // When false, the cached full list is ignored even if present, and only the
            // per-department request below is used.
            if (allowCachedEmployeeList)
            {
                // При наличии в кэше данных со всеми сотрудниками - возвращать сотрудников из этих данных
                if (await _dataService
                        .GetIsDataAvailableInCacheAsync<GetEmployees.ClientRequest>(new GetEmployees.ClientRequest(),
                            timeout).ConfigureAwait(false))
                {
                    // The cache check above only decides whether this branch is taken; the full
                    // list is then read through GetEmployees, which receives refresh and may still
                    // go to the server when refresh is true.
                    var resultAllEmployees = await GetEmployees(refresh).ConfigureAwait(false);
                    // An empty or null full list counts as no usable cache, so execution falls
                    // through to the per-department request instead of returning an empty
                    // department.
                    var hasAnyEmployees = resultAllEmployees?.Data?.Any() ?? false;

                    if (hasAnyEmployees)
                    {
                        var result = new GetEmployeesByDepartment.Result();
                        // Filters the full list by department id, e.g. a list of 40 employees with
                        // 6 in department 12 yields those 6. The lambda dereferences
                        // DepartmentItem with no null check, so an employee whose DepartmentItem
                        // is null would throw here.
                        result.AddRange(resultAllEmployees.Data.Where(x => x.DepartmentItem.Id == departmentId));

                        // The status of the full-list call is carried over while its data is
                        // swapped for the filtered subset. A department with no matching staff
                        // returns an empty list with that status and does not fall through to the
                        // server request.
                        return MethodResult<GetEmployeesByDepartment.Result>
                            .FromMethodResult(resultAllEmployees, result);
                    }
                }
            }

            // Reached when cached lists are not allowed, when no full list is cached within the
            // timeout, or when that list is empty.
            return await _dataService.GetDataAsync<GetEmployeesByDepartment.ClientRequest,
                MethodResult<GetEmployeesByDepartment.Result>>(
                new GetEmployeesByDepartment.ClientRequest { DepartmentId = departmentId }, timeout, refresh: refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Получить список сотрудников секции отделения
        /// </summary>
        /// <param name="sectionId">Идентификатор секции отделения</param>
        /// <param name="refresh">Признак принудительного обновления данных с сервера</param>
        public async Task<MethodResult<GetEmployeesByDepartmentSection.Result>> GetEmployeesByDepartmentSection(
            int sectionId, bool refresh)
        {
            // Section staff lists are cached for one hour, shorter than the one-day lifetime used
            // for department lists.
            return await _dataService
                .GetDataAsync<GetEmployeesByDepartmentSection.ClientRequest, MethodResult<GetEmployeesByDepartmentSection.Result>>(
                    new GetEmployeesByDepartmentSection.ClientRequest() { SectionId = sectionId },
                    TimeSpan.FromHours(1), refresh: refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Получить список врачей по идентификатору операции из БД
        /// </summary>
        /// <param name="operationId">Идентификатор операции</param>
        /// <param name="refresh">Обновить данные с сервера</param>
        public async Task<MethodResult<GetEmployeesByOperation.Result>> GetEmployeesByOperation(int operationId,
            bool refresh)
        {
            return await _dataService
                .GetDataAsync<GetEmployeesByOperation.ClientRequest, MethodResult<GetEmployeesByOperation.Result>>(
                    new GetEmployeesByOperation.ClientRequest() { OperationId = operationId },
                    TimeSpan.FromDays(1), refresh: refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Получить список сотрудников, проводящих исследование из БД
        /// </summary>
        /// <param name="opinionId">Идентификатор исследования</param>
        /// <param name="refresh">Обновить данные с сервера</param>
        public async Task<MethodResult<GetEmployeesByOpinion.Result>> GetEmployeesByOpinion(int opinionId,
            bool refresh)
        {
            return await _dataService
                .GetDataAsync<GetEmployeesByOpinion.ClientRequest, MethodResult<GetEmployeesByOpinion.Result>>(
                    new GetEmployeesByOpinion.ClientRequest() { OpinionId = opinionId },
                    TimeSpan.FromDays(1), refresh: refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Получить список врачей по идентификатору специализации из БД
        /// </summary>
        /// <param name="specializationId">Идентификатор специализации</param>
        /// <param name="refresh">Обновить данные с сервера</param>
        public async Task<MethodResult<GetEmployeesBySpecializationForCheckUp.Result>>
            GetEmployeesBySpecializationForCheckUp(int specializationId, bool refresh)
        {
            // Cached for one hour, unlike the one-day lifetime for lists by operation, study and
            // video.
            return await _dataService
                .GetDataAsync<GetEmployeesBySpecializationForCheckUp.ClientRequest,
                    MethodResult<GetEmployeesBySpecializationForCheckUp.Result>>(
                    new GetEmployeesBySpecializationForCheckUp.ClientRequest() { SpecializationId = specializationId },
                    TimeSpan.FromHours(1), refresh: refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Получить список врачей по идентификатору видео
        /// </summary>
        /// <param name="videoId">Идентификатор видео</param>
        /// <param name="refresh">Обновить данные с сервера</param>
        public async Task<MethodResult<GetEmployeesByVideo.Result>> GetEmployeesByVideo(int videoId,
            bool refresh)
        {
            return await _dataService
                .GetDataAsync<GetEmployeesByVideo.ClientRequest, MethodResult<GetEmployeesByVideo.Result>>(
                    new GetEmployeesByVideo.ClientRequest() { VideoId = videoId },
                    TimeSpan.FromDays(1), refresh: refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Получить список сотрудников с предоставлением приёма секции отделения
        /// </summary>
        /// <param name="sectionId">Идентификатор секции отделения</param>
        /// <param name="refresh">Признак принудительного обновления данных с сервера</param>
        public async
            Task<MethodResult<GetEmployeesWithAppointmentByDepartmentSection.Result>>
            GetEmployeesWithAppointmentByDepartmentSection(int sectionId, bool refresh)
        {
            // Appointment availability gets the shortest lifetime here, five minutes, so that
            // cached availability is renewed more often than the other lists.
            return await _dataService
                .GetDataAsync<
                    GetEmployeesWithAppointmentByDepartmentSection.ClientRequest,
                    MethodResult<GetEmployeesWithAppointmentByDepartmentSection.Result>>
                (
                    new GetEmployeesWithAppointmentByDepartmentSection.ClientRequest() { SectionId = sectionId },
                    TimeSpan.FromMinutes(5), refresh: refresh)
                .ConfigureAwait(false);
        }
    }

    public partial class EquipmentsImpl : IEquipments
    {
        /// <summary>
        /// Set once in the constructor and used for every request in this class.
        /// </summary>
        private DataService _dataService;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dataService">Сервис данных клиентского приложения</param>
        public EquipmentsImpl(DataService dataService)
            => _dataService = dataService;

        /// <summary>
        /// Получить подробную информацию об аппарате
        /// </summary>
        /// <param name="equipmentId">Идентификатор аппарата</param>
        /// <param name="refresh">Обновить данные с сервера</param>
        public async Task<MethodResult<GetEquipmentDetails.Result>> GetEquipmentDetails(int equipmentId,
            bool refresh)
        {
            // Equipment details are cached for one hour, while the equipment lists below use one
            // day.
            return await _dataService
                .GetDataAsync<GetEquipmentDetails.ClientRequest, MethodResult<GetEquipmentDetails.Result>>(
                    new GetEquipmentDetails.ClientRequest { EquipmentId = equipmentId },
                    TimeSpan.FromHours(1), refresh: refresh)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Получить список всех доступных аппаратов
        /// </summary>
        /// <param name="refresh">Признак принудительного обновления данных с сервера</param>
        public async Task<MethodResult<GetEquipments.Result>> GetEquipments(bool refresh)
        {
            // Unlike the employee methods, the equipment list awaits without
            // ConfigureAwait(false), so the continuation resumes on the caller's captured context.
            return await _dataService.GetDataAsync<GetEquipments.ClientRequest,
                MethodResult<GetEquipments.Result>>(new GetEquipments.ClientRequest(), TimeSpan.FromDays(1), refresh: refresh);
        }

        /// <summary>
        /// Получить список аппаратов отделения по идентификатору отделения
        /// </summary>
        /// <param name="departmentId">Идентификатор отделения</param>
        /// <param name="refresh">Признак принудительного обновления данных с сервера</param>
        public async Task<MethodResult<GetEquipmentsByDepartment.Result>> GetEquipmentsByDepartment(
            int departmentId,
            bool refresh)
        {
            // Awaited without ConfigureAwait(false), so the continuation resumes on the caller's
            // context.
            return await _dataService.GetDataAsync<GetEquipmentsByDepartment.ClientRequest,
                MethodResult<GetEquipmentsByDepartment.Result>>(
                new GetEquipmentsByDepartment.ClientRequest { DepartmentId = departmentId },
                TimeSpan.FromDays(1), refresh: refresh);
        }

        /// <summary>
        /// Получить список аппаратов по идентификатору диагностики
        /// </summary>
        /// <param name="diagnosticId">Идентификатор диагностики</param>
        /// <param name="refresh">Обновить данные с сервера</param>
        public async Task<MethodResult<GetEquipmentsByDiagnostic.Result>> GetEquipmentsByDiagnostic(
            int diagnosticId,
            bool refresh)
        {
            // Awaited without ConfigureAwait(false), as in the other equipment list methods.
            return await _dataService.GetDataAsync<GetEquipmentsByDiagnostic.ClientRequest,
                MethodResult<GetEquipmentsByDiagnostic.Result>>(
                new GetEquipmentsByDiagnostic.ClientRequest { DiagnosticId = diagnosticId },
                TimeSpan.FromDays(1), refresh: refresh);
        }
    }
}
