/*
 * Keeps three lists of integer ids, for employees, department sections and diagnostics, serialized
 * under the keys "e", "s" and "d".
 */
using Newtonsoft.Json;

namespace Bririvo.Services.Visitors.Abstractions
{
    public class VisitorCartData
    {
        [JsonProperty(PropertyName = "e")]
        public List<int> EmployeeIds { get; set; } = [];
        [JsonProperty(PropertyName = "s")]
        public List<int> DepartmentSectionIds { get; set; } = [];
        [JsonProperty(PropertyName = "d")]
        public List<int> DiagnosticIds { get; set; } = [];

        public void AddEmployeeId(int employeeId)
        {
            // Adding an id already present does nothing, so adding 5, 7, 5 leaves [5, 7].
            // Assigning a list directly through the setter skips this check.
            if (EmployeeIds.Contains(employeeId)) return;
            EmployeeIds.Add(employeeId);
        }
        public void AddDepartmentSectionId(int sectionId)
        {
            if (DepartmentSectionIds.Contains(sectionId)) return;
            DepartmentSectionIds.Add(sectionId);
        }
        public void AddDiagnosticId(int diagnosticId)
        {
            if (DiagnosticIds.Contains(diagnosticId)) return;
            DiagnosticIds.Add(diagnosticId);
        }
        /// <summary>
        /// Empties all three lists in place, so any reference to them sees them empty.
        /// </summary>
        public void ClearAll()
        {
            EmployeeIds.Clear();
            DepartmentSectionIds.Clear();
            DiagnosticIds.Clear();
        }
    }
}
