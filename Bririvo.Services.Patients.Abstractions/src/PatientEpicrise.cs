/*
 * Identifies a hospital-stay record by id and card, with its title and its admission and checkout
 * dates.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;

	public class PatientEpicrise
	{
		public Guid Id { get; set; }
		public PatientCard Card { get; set; }
		public string Title { get; set; }
		public DateTime Hospitalized { get; set; }
		public DateTime CheckedOut { get; set; }
	}
}
