/*
 * Holds the fields that every study has, with a parameter list typed by T; the non-generic base
 * fixes T to the plain parameter type for studies whose parameters carry nothing extra.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;
	using System.Collections.Generic;

	public abstract class PatientStudyBase<T> where T : PatientStudyParameter
	{
		public Guid Id { get; set; }
		public DateTime Date { get; set; }
		public string Name { get; set; }
		public List<T> Parameters { get; set; }
	}

	public abstract class PatientStudyBase : PatientStudyBase<PatientStudyParameter>
	{

	}
}
