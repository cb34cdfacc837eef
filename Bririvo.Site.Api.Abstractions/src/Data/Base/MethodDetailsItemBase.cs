/*
 * Detail form of a method item that adds totals of linked entities, an optional source department
 * and an optional image gallery id.
 */
using System;

namespace Bririvo.Site.Api.Abstractions.Data.Base
{
    public abstract class MethodDetailsItemBase : MethodItemBase, IApiEntityWithImageGallery
    {
        public int? BasedOnDepartmentId { get; set; }
        public string BasedOnDepartmentName { get; set; }
        /// <summary>
        /// Each count is an integer total of linked items of one kind, and it is zero if left
        /// unset.
        /// </summary>
        public int ArticleCount { get; set; }
        public int DiseaseCount { get; set; }
        public int EquipmentCount { get; set; }
        public int OpinionCount { get; set; }
        public int PriceCount { get; set; }
        public int VideoCount { get; set; }
        public Guid? ImageGalleryId { get; set; }
    }
}
