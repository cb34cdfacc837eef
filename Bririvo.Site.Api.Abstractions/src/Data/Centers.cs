using Bririvo.Site.Api.Abstractions.Data.Base;
using System.Collections.Generic;
using Bririvo.Site.Api.Abstractions.Data;
using System.Net.Http;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Centers
{
    public class GetCenters
    {
        /// <summary>
        /// The only centres request is paged; it takes no filter.
        /// </summary>
        public class ClientRequest : ClientPageRequestBase
        {
            public ClientRequest() : base("/Centers/GetCenters", HttpMethod.Post) { }
        }

        public class Result : List<CenterItem>
        {

        }
    }

    /// <summary>
    /// Centres are keyed by a string Key instead of a numeric id.
    /// </summary>
    public class CenterItem : IApiEntityWithImageGallery
    {
        /// <summary>
        /// Ключ
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Краткое описание
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Идентификаторы отделений, входящих в состав центра
        /// </summary>
        public List<int> DepartmentIds { get; set; } = new();

        /// <summary>
        /// Прикрепленная галерея изображений
        /// </summary>
        public Guid? ImageGalleryId { get; set; }

        /// <summary>
        /// Идентификатор представительского сотрудника
        /// </summary>
        public int? HeadEmployeeId { get; set; }

        /// <summary>
        /// CSS-класс иконки
        /// </summary>
        public string IconGlyph { get; set; }
    }
}
