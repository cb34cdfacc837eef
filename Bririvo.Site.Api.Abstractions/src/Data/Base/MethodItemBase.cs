/*
 * Common list item with id, name, image and owning department. Name serves as the interface title,
 * and Subtitle returns null.
 */
using System;

namespace Bririvo.Site.Api.Abstractions.Data.Base
{
    public abstract class MethodItemBase : IApiEntityWithImage, IApiEntityWithTitle
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public Uri ImageUrl { get; set; }
        public int DepartmentId { get; set; }

        string IApiEntityWithTitle.Title => Name;
        string IApiEntityWithTitle.Subtitle => null;
    }
}
