/*
 * Holds the details of the employee an appointment is with, plus two display names that are
 * computed from the name parts and kept out of JSON.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;
	using Bririvo.Common.Extensions;
	using Newtonsoft.Json;

	public class PatientAppointmentEmployee
	{
		public Int32 Id { get; set; }
		public String LastName { get; set; }
		public String FirstName { get; set; }
		public String MiddleName { get; set; }
		public String Position { get; set; }
		public Guid? ImageId { get; set; }
		public String LocationText { get; set; }
		public Int32 DepartmentId { get; set; }
		public String DepartmentName { get; set; }

		/// <summary>
		/// Joins the parts with single spaces and trims the ends, so a missing middle name leaves
		/// no trailing space, but a missing first name still leaves a double space inside.
		/// </summary>
		[JsonIgnore]
		public String FullName => $"{LastName} {FirstName} {MiddleName}".Trim();
		[JsonIgnore]
		public String ShortName => TextExtensions.GetShortName(LastName, FirstName, MiddleName, false);
	}
}
