/*
 * Holds one online payment record for a patient, with its amount, receipt link and a state whose
 * Russian display text is computed rather than serialized.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;
	using Newtonsoft.Json;

	public class PatientAcquiring
	{
		public Guid Id { get; set; }
		public DateTime Date { get; set; }
		public Int64 Amount { get; set; }
		public string ReceiptUrl { get; set; }

		public PatientAcquiringState State { get; set; }
		/// <summary>
		/// Kept out of JSON because it is derived from State; any value outside the three named
		/// states gives an empty string.
		/// </summary>
		[JsonIgnore]
		public string StateDescription
		{
			get
			{
				switch (State)
				{
					case PatientAcquiringState.Awaiting:
						return "В обработке";
					case PatientAcquiringState.Paid:
						return "Оплачено";
					case PatientAcquiringState.Canceled:
						return "Платеж отменен";
					default:
						return String.Empty;
				}
			}
		}
	}
	public enum PatientAcquiringState
	{
		Awaiting,
		Paid,
		Canceled
	}
}
