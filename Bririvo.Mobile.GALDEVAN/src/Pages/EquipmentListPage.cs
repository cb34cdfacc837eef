/*
 * Defines the equipment list pages: one shows all equipment, and the others show equipment for the
 * department, diagnostic, operation or therapy whose id arrives as a Shell query parameter. Each
 * page fetches its list through DataService.Equipments, passing along the refresh flag, and
 * returns the payload's Data, or null when the call yields no result. The shared base does the
 * search filtering and builds the details route. Only the department page is grouped: its
 * RetrieveDataAsync stores the sections in _sections, and CreateDataItems reads them back to build
 * the titled groups.
 */
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using static Bririvo.Site.Api.Abstractions.Data.Equipments;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    public class EquipmentListPage : EquipmentListPageBase
    {
        /// <summary>
        /// Ungrouped list with a search box that can be collapsed.
        /// </summary>
        public EquipmentListPage() : base(isGrouped: false)
        {
            Title = "Оборудование и технологии";

            SearchVisibility = SearchBoxVisibility.Collapsible;
        }

        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            var result = await DataService.Equipments.GetEquipments(refresh);
            return result?.Data;
        }
    }

    /// <summary>
    /// Shell copies the "DepartmentId" query value of the route into DepartmentId, and both fetches
    /// below use it.
    /// </summary>
    [QueryProperty(nameof(DepartmentId), "DepartmentId")]
    public class EquipmentListByDepartmentPage : EquipmentListPageBase
    {
        /// <summary>
        /// Sections from the latest retrieval, shared with CreateDataItems to define the groups and
        /// their order.
        /// </summary>
        private GetEquipmentSectionsByDepartment.Result? _sections;

        public int DepartmentId { get; set; }

        public EquipmentListByDepartmentPage() : base(isGrouped: true)
        {
            Title = "Оснащение отделения";
        }

        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            var sectionsResult = await DataService.Equipments.GetEquipmentSectionsByDepartment(DepartmentId, refresh);

            _sections = sectionsResult?.Data;
            // When the sections cannot be loaded, the equipment is not fetched at all, because the
            // grouping step has nothing to group by.
            if (_sections == null)
            {
                return null;
            }

            var result = await DataService.Equipments.GetEquipmentsByDepartment(DepartmentId, refresh);
            return result?.Data;
        }

        /// <summary>
        /// Builds one TitleGroup per section, in section order, and each group keeps the filtered
        /// item order. For example, sections A (Id 1) and B (Id 2) with items whose SectionIds are
        /// 1, 2, 1 give A two items and B one. A section with no matching items still yields an
        /// empty group, and an item whose SectionId matches no section is left out.
        /// </summary>
        protected override IEnumerable<object> CreateDataItems(IEnumerable<object>? filtered)
        {
            var result = new List<TitleGroup>();

            var items = filtered.Cast<EquipmentItem>();

            foreach (var section in _sections!)
            {
                var group = new TitleGroup(section.Name);
                result.Add(group);

                // The filtered items are rescanned once for every section, so the work grows with
                // sections times items.
                foreach (var item in items.Where(o => o.SectionId == section.Id))
                {
                    group.Add(item);
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Shell fills DiagnosticId from the "DiagnosticId" query value.
    /// </summary>
    [QueryProperty(nameof(DiagnosticId), "DiagnosticId")]
    public class EquipmentListByDiagnosticPage : EquipmentListPageBase
    {
        public int DiagnosticId { get; set; }

        public EquipmentListByDiagnosticPage() : base(isGrouped: false)
        {
            Title = "Используемое оборудование и технологии";
        }

        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            var result = await DataService.Equipments.GetEquipmentsByDiagnostic(DiagnosticId, refresh);
            return result?.Data;
        }
    }

    /// <summary>
    /// Shell fills OperationId from the "OperationId" query value.
    /// </summary>
    [QueryProperty(nameof(OperationId), "OperationId")]
    public class EquipmentListByOperationPage : EquipmentListPageBase
    {
        public int OperationId { get; set; }

        public EquipmentListByOperationPage() : base(isGrouped: false)
        {
            Title = "Используемое оборудование и технологии";
        }

        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            var result = await DataService.Equipments.GetEquipmentsByOperation(OperationId, refresh);
            return result?.Data;
        }
    }

    /// <summary>
    /// Shell fills TherapyId from the "TherapyId" query value.
    /// </summary>
    [QueryProperty(nameof(TherapyId), "TherapyId")]
    public class EquipmentListByTherapyPage : EquipmentListPageBase
    {
        public int TherapyId { get; set; }

        public EquipmentListByTherapyPage() : base(isGrouped: false)
        {
            Title = "Используемое оборудование и технологии";
        }

        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            var result = await DataService.Equipments.GetEquipmentsByTherapy(TherapyId, refresh);
            return result?.Data;
        }
    }
}
