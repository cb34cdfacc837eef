/*
 * Small capability interfaces that let shared code read titles, images, galleries and category
 * parents without knowing the concrete entity type.
 */
using System;
using System.Collections.Generic;

namespace Bririvo.Site.Api.Abstractions.Data
{
    #region Интерфейсы

    public interface IApiEntityWithDescription
    {
        bool HasDescription { get; set; }
    }

    public interface IApiEntityWithImage
    {
        Uri ImageUrl { get; set; }
    }

    public interface IApiEntityWithImageGallery
    {
        Guid? ImageGalleryId { get; set; }
    }

    public interface IApiEntityWithTitle
    {
        string Title { get; }
        string Subtitle { get; }
    }

    public interface IApiCategory
    {
        int Id { get; set; }
        int? ParentId { get; set; }
        string Name { get; set; }

        /// <summary>
        /// Takes the whole category list and tells whether any entry names this one as its parent.
        /// </summary>
        bool HasChildren(IEnumerable<IApiCategory> categories);
    }

    #endregion
}
