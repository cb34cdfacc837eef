using Bririvo.Site.Api.Abstractions.Data.Base;
using System.Collections.Generic;
using Bririvo.Site.Api.Abstractions.Data;
using System.Net.Http;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Articles
{
    public class GetArticleDetails
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticleDetails", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор статьи, которую необходимо открыть
            /// </summary>
            public int ArticleId { get; set; }
        }

        /// <summary>
        /// The detail result extends the list item, so every list field is present here too, plus
        /// the gallery id and the counts of linked records.
        /// </summary>
        public class Result : ArticleItem, IApiEntityWithImageGallery
        {
            /// <summary>
            /// Идентификатор галлереи изображений статьи
            /// </summary>
            public Guid? ImageGalleryId { get; set; }

            /// <summary>
            /// Количество авторов, пишущих в статье
            /// </summary>
            public int AuthorCount { get; set; }

            /// <summary>
            /// Количество отделений, требуемых по статье
            /// </summary>
            public int DepartmentCount { get; set; }

            /// <summary>
            /// Количество диагностик, требуемых по статье
            /// </summary>
            public int DiagnosticCount { get; set; }

            /// <summary>
            /// Количество заболеваний, требуемых по статье
            /// </summary>
            public int DiseaseCount { get; set; }

            /// <summary>
            /// Количество операций, требуемых по статье
            /// </summary>
            public int OperationCount { get; set; }

            /// <summary>
            /// Количество методов лечения, требуемых по статье
            /// </summary>
            public int TherapyCount { get; set; }
        }
    }

    public class GetArticlesByCategory
    {
        /// <summary>
        /// List requests derive from the paged base, so each one carries paging on top of its
        /// filter id.
        /// </summary>
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticlesByCategory", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор категории выборки
            /// </summary>
            public int CategoryId { get; set; }
        }

        /// <summary>
        /// An empty subclass of List gives each endpoint its own named result type; the JSON is
        /// still a plain array.
        /// </summary>
        public class Result : List<ArticleItem>
        {

        }
    }

    public class GetArticlesByDepartment
    {
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticlesByDepartment", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор отделения выборки
            /// </summary>
            public int DepartmentId { get; set; }
        }

        public class Result : List<ArticleItem>
        {

        }
    }

    public class GetArticlesByDepartmentSection
    {
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticlesByDepartmentSection", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор секции отделения выборки
            /// </summary>
            public int SectionId { get; set; }
        }

        public class Result : List<ArticleItem>
        {

        }
    }

    public class GetArticlesByDiagnostic
    {
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticlesByDiagnostic", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор диагностики выборки
            /// </summary>
            public int DiagnosticId { get; set; }
        }

        public class Result : List<ArticleItem>
        {

        }
    }

    public class GetArticlesByDisease
    {
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticlesByDisease", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор заболевания выборки
            /// </summary>
            public int DiseaseId { get; set; }
        }

        public class Result : List<ArticleItem>
        {

        }
    }

    public class GetArticlesByEmployee
    {
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticlesByEmployee", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор сотрудника выборки
            /// </summary>
            public int EmployeeId { get; set; }
        }

        public class Result : List<ArticleItem>
        {

        }
    }

    public class GetArticlesByOperation
    {
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticlesByOperation", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор операции выборки
            /// </summary>
            public int OperationId { get; set; }
        }

        public class Result : List<ArticleItem>
        {

        }
    }

    public class GetArticlesByTherapy
    {
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticlesByTherapy", HttpMethod.Post) { }

            /// <summary>
            /// Идентификатор метода лечения выборки
            /// </summary>
            public int TherapyId { get; set; }
        }

        public class Result : List<ArticleItem>
        {

        }
    }

    public class GetArticleCategories
    {
        /// <summary>
        /// Categories are paged too, unlike the department lookups, which use the plain base.
        /// </summary>
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Articles/GetArticleCategories", HttpMethod.Post) { }
        }

        public class Result : List<ArticleCategoryItem>
        {

        }
    }



    /// <summary>
    /// Added is a DateTime without an offset, so its time zone is not stated here.
    /// </summary>
    public class ArticleItem : IApiEntityWithImage, IApiEntityWithTitle
    {
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Заголовок
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Подзаголовок
        /// </summary>
        public string Annotation { get; set; }
        /// <summary>
        /// Ссылка на основную картинку
        /// </summary>
        public Uri ImageUrl { get; set; }
        /// <summary>
        /// Дата публикации
        /// </summary>
        public DateTime Added { get; set; }

        /// <summary>
        /// Идентификатор категории статьи
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// The explicit implementation exposes Title through the interface and leaves Subtitle
        /// empty.
        /// </summary>
        string IApiEntityWithTitle.Title => Title;

        /// <summary>
        /// Articles have no subtitle; Annotation is not mapped to it.
        /// </summary>
        string IApiEntityWithTitle.Subtitle => null;
    }

    /// <summary>
    /// Categories add nothing to the shared base type.
    /// </summary>
    public class ArticleCategoryItem : CategoryItemBase
    {

    }
}
