/*
 * Histology study result that adds the sample take date, an optional end date and a fragment
 * count.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;

	public class PatientHistologyStudy : PatientStudyBase
	{
		public DateTime TakeDate { get; set; }
		public DateTime? EndDate { get; set; }
		public int Fragments { get; set; }
	}
}
