/*
 * Base for tree-shaped categories linked by ParentId and titled by Name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Bririvo.Site.Api.Abstractions.Data.Base
{
    public abstract class CategoryItemBase : IApiCategory, IApiEntityWithTitle
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
        
        /// <summary>
        /// Linear scan that returns true if any entry's ParentId equals this Id. An empty list
        /// gives false, and a null list throws.
        /// </summary>
        public bool HasChildren(IEnumerable<IApiCategory> categories) => categories.Any(o => o.ParentId == Id);
        
        string IApiEntityWithTitle.Title => Name;
        string IApiEntityWithTitle.Subtitle => null;
    }
}
