/*
 * Prescription made of titles, each with its services. Urgency, defect and completion flags are
 * rolled up from the titles and services into summary properties kept out of JSON. A title is
 * urgent when its own stored flag or any of its services' flags is set, and the prescription is
 * urgent when any title or service is.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Newtonsoft.Json;

	public class PatientPrescription
	{
		public Guid Id { get; set; }
		public Int32? EmployeeId { get; set; }
		public DateTime Date { get; set; }
		public bool IsSheduled { get; set; }
		public Int32 TypeCode { get; set; }
		public string TypeName { get; set; }
		public List<PatientPrescriptionTitle> Titles { get; set; }

		[JsonIgnore]
		public bool IsCito
		{
			get
			{
				// True when any title flag or any service flag is set; a null Titles list, or a
				// null Services list on any title, makes this throw.
				if (!Titles.Where(o => o.IsCito).Any())
				{
					return
						Titles
						.SelectMany(o => o.Services)
						.Where(o => o.IsCito)
						.Any();
				}
				return true;
			}
		}
		[JsonIgnore]
		public bool IsDefect => Titles.Where(o => o.IsDefect).Any();
		[JsonIgnore]
		public bool HasCompleted => Titles.Where(o => o.IsCompleted != null && o.IsCompleted.Value).Any();
		[JsonIgnore]
		public bool HasPending => Titles.Where(o => o.IsCompleted != null && o.IsCompleted.Value == false).Any();

		public class PatientPrescriptionTitle
		{
			private Boolean _isCito;

			public string Name { get; set; }
			public Boolean IsCito
			{
				get
				{
					// The setter stores only the title's own flag, while reading also returns true
					// when any of its services is marked, so setting false cannot hide a marked
					// service.
					if (!_isCito)
					{
						return Services.Where(o => o.IsCito).Any();
					}
					return true;
				}
				set
				{
					_isCito = value;
				}
			}
			public bool? IsCompleted { get; set; }
			public bool IsDefect { get; set; }
			public List<PatientPrescriptionService> Services { get; set; }
			public Int32? EmployeeId { get; set; }
		}

		public class PatientPrescriptionService
		{
			public string Code { get; set; }
			public string Name { get; set; }
			public bool IsCito { get; set; }
			public bool IsContrast { get; set; }
			public Int32? SpecializationId { get; set; }
		}
	}
}
