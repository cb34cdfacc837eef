using System;
using Bririvo.Site.Api.Abstractions.Data.Base;
using System.Collections.Generic;
using Bririvo.Site.Api.Abstractions.Data;
using System.Net.Http;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Departments
{
    public class GetDepartmentDetails
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartmentDetails", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор отделения
            /// </summary>
            public int DepartmentId { get; set; }
        }

        /// <summary>
        /// The details extend DepartmentItem, so Name and ImageUrl come from the list item; the
        /// counts tell which related lists hold any records.
        /// </summary>
        public class Result : DepartmentItem, IApiEntityWithDescription, IApiEntityWithImageGallery
        {
            /// <summary>
            /// Имеется ли описание отделения
            /// </summary>
            public bool HasDescription { get; set; }

            /// <summary>
            /// Идентификатор прикрепленной галерей изображений
            /// </summary>
            public Guid? ImageGalleryId { get; set; }

            /// <summary>
            /// Количество секций отделения
            /// </summary>
            public int SectionCount { get; set; }

            /// <summary>
            /// Количество видов оборудования, используемых в отделении
            /// </summary>
            public int EquipmentCount { get; set; }

            /// <summary>
            /// Количество диагностических работ, выполняемых в отделении
            /// </summary>
            public int DiagnosticCount { get; set; }

            /// <summary>
            /// Количество методов лечения, выполняемых в отделении
            /// </summary>
            public int TherapyCount { get; set; }

            /// <summary>
            /// Количество операций, выполняемых в отделении
            /// </summary>
            public int OperationCount { get; set; }

            /// <summary>
            /// Количество мнений, дающих сотрудниками отделения
            /// </summary>
            public int OpinionCount { get; set; }

            /// <summary>
            /// Количество заболеваний, лечением которых занимается отделение
            /// </summary>
            public int DiseaseCount { get; set; }

            /// <summary>
            /// Количество статей, опубликованных отделением
            /// </summary>
            public int ArticleCount { get; set; }

            /// <summary>
            /// Количество видео-сюжетов в отделении
            /// </summary>
            public int VideoCount { get; set; }

            /// <summary>
            /// Количество элементов прайс-списка в отделении
            /// </summary>
            public int PriceCount { get; set; }

            /// <summary>
            /// Представительский сотрудник отделения
            /// </summary>
            public int? HeadEmployeeId { get; set; }

            /// <summary>
            /// Stays null or empty when the department has no panorama; the key is passed on as is.
            /// </summary>
            public string PanoramaKey { get; set; }
        }
    }

    public class GetDepartments
    {
        /// <summary>
        /// Returns every department with no paging, unlike the article lists.
        /// </summary>
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartments", HttpMethod.Post) { }
        }

        public class Result : List<DepartmentItem>
        {

        }
    }

    public class GetDepartmentsByArticle
    {
        /// <summary>
        /// The following "By" requests each filter departments by a single related id and all
        /// return DepartmentItem lists.
        /// </summary>
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartmentsByArticle", HttpMethod.Post) { }

            public int ArticleId { get; set; }
        }

        public class Result : List<DepartmentItem>
        {

        }
    }

    public class GetDepartmentsByDisease
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartmentsByDisease", HttpMethod.Post) { }

            public int DiseaseId { get; set; }
        }

        public class Result : List<DepartmentItem>
        {

        }
    }

    public class GetDepartmentsByOpinion
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartmentsByOpinion", HttpMethod.Post) { }

            public int OpinionId { get; set; }
        }

        public class Result : List<DepartmentItem>
        {

        }
    }

    public class GetDepartmentsByVideo
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartmentsByVideo", HttpMethod.Post) { }

            public int VideoId { get; set; }
        }

        public class Result : List<DepartmentItem>
        {

        }
    }


    public class GetDepartmentSectionDetails
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartmentSectionDetails", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор секции отделения
            /// </summary>
            public int SectionId { get; set; }
        }

        /// <summary>
        /// Section details extend the section item with a description flag and related counts.
        /// </summary>
        public class Result : DepartmentSectionItem
        {
            /// <summary>
            /// Имеется ли описание секции отделения
            /// </summary>
            public bool HasDescription { get; set; }

            /// <summary>
            /// Количество элементов прайс-листа относящего к секции
            /// </summary>
            public int PriceCount { get; set; }

            /// <summary>
            /// Количество сотрудников в секции
            /// </summary>
            public int EmployeeCount { get; set; }

            /// <summary>
            /// Количество видов диагностик, делаемых в секции
            /// </summary>
            public int DiagnosticCount { get; set; }

            /// <summary>
            /// Количество видов лечений, делаемых в секции
            /// </summary>
            public int TherapyCount { get; set; }

            /// <summary>
            /// Количество видов операций, делаемых в секции
            /// </summary>
            public int OperationCount { get; set; }

            /// <summary>
            /// Количество относящихся к секции статей
            /// </summary>
            public int ArticleCount { get; set; }

            /// <summary>
            /// Количество заболеваний, лечением которого занимается секция
            /// </summary>
            public int DiseaseCount { get; set; }
        }
    }

    public class GetDepartmentSections
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartmentSections", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор отделения
            /// </summary>
            public int DepartmentId { get; set; }
        }

        /// <summary>
        /// Sections of one department, not paged.
        /// </summary>
        public class Result : List<DepartmentSectionItem>
        {

        }
    }

    public class GetDepartmentCategories
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartmentCategories", HttpMethod.Post) { }
        }

        public class Result : List<DepartmentCategoryItem>
        {

        }
    }

    public class GetDepartmentPhones
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Departments/GetDepartmentPhones", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор отделения
            /// </summary>
            public int DepartmentId { get; set; }
        }

        /// <summary>
        /// One department can have several numbers, each with its own title and schedule.
        /// </summary>
        public class Result : List<DepartmentPhoneItem>
        {

        }
    }


    /// <summary>
    /// Name is exposed as the title; no subtitle is given.
    /// </summary>
    public class DepartmentItem : IApiEntityWithImage, IApiEntityWithTitle
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Полное название
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Краткое описание
        /// </summary>
        public string ShortDescription { get; set; }
        /// <summary>
        /// Ссылка на изображение
        /// </summary>
        public Uri ImageUrl { get; set; }

        /// <summary>
        /// Список категорий к которым относится отделение
        /// </summary>
        public List<int> CategoryIds { get; set; }

        /// <summary>
        /// Maps Name to the shared title so departments and articles can be shown the same way.
        /// </summary>
        string IApiEntityWithTitle.Title => Name;

        string IApiEntityWithTitle.Subtitle => null;
    }

    public class DepartmentSectionItem
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Полное название
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Сокращенное название
        /// </summary>
        public string ShortName { get; set; }
        /// <summary>
        /// Краткое описание
        /// </summary>
        public string ShortDescription { get; set; }
    }

    public class DepartmentCategoryItem
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Number is a plain string, so the E.164 format noted on it is not checked here.
    /// </summary>
    public class DepartmentPhoneItem
    {
        /// <summary>
        /// Термиционированный номер телефона в формате E.164
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Пояснение о телефонном номере
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Время работы телефонного номера
        /// </summary>
        public string Schedule { get; set; }
    }
}
