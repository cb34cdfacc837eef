using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Bririvo.Common;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Appointments
{
    /// <summary>
    /// Создать авторизованную заявку для запроса прайса или доступных времен на дату (без дерагностик)
    /// </summary>
    public class AddPatientAppointment
    {
        /// <summary>
        /// The keys are ids mapped to the wanted date and time; a dictionary allows one time per
        /// id, so a duplicate id cannot be sent.
        /// </summary>
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Appointments/AddPatientAppointment", HttpMethod.Post)
            {
            }

            /// <summary>
            /// Желаемый пациент
            /// </summary>
            public Guid PatientId { get; set; }

            /// <summary>
            /// Желаемый прием
            /// </summary>
            public Dictionary<int, DateTime> EmployeeTimes { get; set; }

            /// <summary>
            /// Желаемый диагнозтики
            /// </summary>
            public Dictionary<int, DateTime> DiagnosticTimes { get; set; }
        }
    }

    /// <summary>
    /// Создать авторизованную ручную запись
    /// </summary>
    public class AddPatientManualAppointment
    {
        /// <summary>
        /// Only the patient and a free-text comment are sent; no times are chosen.
        /// </summary>
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Appointments/AddPatientManualAppointment", HttpMethod.Post)
            {
            }

            /// <summary>
            /// Желаемый пациент
            /// </summary>
            public Guid PatientId { get; set; }

            /// <summary>
            /// Примечание (полезная нагрузка)
            /// </summary>
            public string Comment { get; set; }
        }
    }

    /// <summary>
    /// Создать авторизованную запись на сервис от обследования
    /// </summary>
    public class AddPatientCheckUpAppointment
    {
        /// <summary>
        /// A check-up entry names one check-up, one employee and one time.
        /// </summary>
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Appointments/AddPatientCheckUpAppointment", HttpMethod.Post)
            {
            }

            /// <summary>
            /// Обследования (тип сервиса)
            /// </summary>
            public int CheckUpId { get; set; }

            /// <summary>
            /// Желаемый пациент
            /// </summary>
            public Guid PatientId { get; set; }

            /// <summary>
            /// Врач сервиса
            /// </summary>
            public int EmployeeId { get; set; }

            /// <summary>
            /// Дата активация былета сервиса
            /// </summary>
            public DateTime Time { get; set; }
        }
    }

    /// <summary>
    /// Создать анонимную заявку для запроса прайса или доступных времен на дату (без дерагностик)
    /// </summary>
    public class AddAnonymousAppointment
    {
        /// <summary>
        /// Anonymous requests carry a name and phone instead of a patient id.
        /// </summary>
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Appointments/AddAnonymousAppointment", HttpMethod.Post)
            {
            }

            /// <summary>
            /// Имя
            /// </summary>
            public string FirstName { get; set; }

            /// <summary>
            /// Отчество
            /// </summary>
            public string MiddleName { get; set; }

            /// <summary>
            /// Фамилия
            /// </summary>
            public string LastName { get; set; }

            /// <summary>
            /// Телефон
            /// </summary>
            [JsonConverter(typeof(PhoneNumberJsonConverter))]
            public PhoneNumber Phone { get; set; }

            /// <summary>
            /// Желаемый прием
            /// </summary>
            public Dictionary<int, DateTime> EmployeeTimes { get; set; }

            /// <summary>
            /// Желаемый диагнозтики
            /// </summary>
            public Dictionary<int, DateTime> DiagnosticTimes { get; set; }
        }
    }

    /// <summary>
    /// Создать анонимную ручную запись
    /// </summary>
    public class AddAnonymousManualAppointment
    {
        /// <summary>
        /// Same identity fields as the anonymous request, with a comment in place of chosen times.
        /// </summary>
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Appointments/AddAnonymousManualAppointment", HttpMethod.Post)
            {
            }

            /// <summary>
            /// Имя
            /// </summary>
            public string FirstName { get; set; }

            /// <summary>
            /// Отчество
            /// </summary>
            public string MiddleName { get; set; }

            /// <summary>
            /// Фамилия
            /// </summary>
            public string LastName { get; set; }

            /// <summary>
            /// Телефон
            /// </summary>
            [JsonConverter(typeof(PhoneNumberJsonConverter))]
            public PhoneNumber Phone { get; set; }

            /// <summary>
            /// Примечание (полезная нагрузка)
            /// </summary>
            public string Comment { get; set; }
        }
    }

    /// <summary>
    /// Создать анонимную запись на сервис от обследования
    /// </summary>
    public class AddAnonymousCheckUpAppointment
    {
        /// <summary>
        /// Anonymous version of the check-up entry: it swaps PatientId for name and phone.
        /// </summary>
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Appointments/AddAnonymousCheckUpAppointment", HttpMethod.Post)
            {
            }

            /// <summary>
            /// Обследования (тип сервиса)
            /// </summary>
            public int CheckUpId { get; set; }

            /// <summary>
            /// Имя
            /// </summary>
            public string FirstName { get; set; }

            /// <summary>
            /// Отчество
            /// </summary>
            public string MiddleName { get; set; }

            /// <summary>
            /// Фамилия
            /// </summary>
            public string LastName { get; set; }

            /// <summary>
            /// Телефон
            /// </summary>
            [JsonConverter(typeof(PhoneNumberJsonConverter))]
            public PhoneNumber Phone { get; set; }

            /// <summary>
            /// Врач сервиса
            /// </summary>
            public int EmployeeId { get; set; }

            /// <summary>
            /// Дата активация былета сервиса
            /// </summary>
            public DateTime Time { get; set; }
        }
    }
}
