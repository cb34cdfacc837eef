/*
 * Records, for each category of medical results, when its data last changed and when the patient
 * last viewed it.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;
	using Newtonsoft.Json;

	public class PatientDataCategory
	{
		public PatientDataCategoryType Type { get; set; }
		public DateTime? LastUpdated { get; set; }
		public DateTime? LastViewed { get; set; }

		/// <summary>
		/// A missing date counts as the earliest possible, so there is new data when an update
		/// exists but no view, and never when LastUpdated is null.
		/// </summary>
		[JsonIgnore]
		public bool ContainsNewData => (this.LastUpdated ?? DateTime.MinValue) > (this.LastViewed ?? DateTime.MinValue);
	}

	public enum PatientDataCategoryType
	{
		Consultation,
		Manipulation,
		Laboratory,
		Ray,
		Functional,
		Endoscopy,
		Histology
	}
}
