/*
 * One line of a patient's payment history: date, service and the people involved, an optional
 * quantity and price, the amount and balance, and a custom sort key.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;

	public class PatientPayment
	{
		public DateTime Date { get; set; }
		public String Name { get; set; }
		public String Description { get; set; }
		public String PatientName { get; set; }
		public String DoctorName { get; set; }
		/// <summary>
		/// Код услуги на найме (position.code)
		/// </summary>
		public String ServiceCode { get; set; }
		/// <summary>
		/// Quantity and Price may be absent, while Amount and Balance always have a value.
		/// </summary>
		public Int32? Quantity { get; set; }
		public Int64? Price { get; set; }
		public Int64 Amount { get; set; }
		public Int64 Balance { get; set; }
		/// <summary>
		/// Пользовательская сортировка
		/// </summary>
		public Int32 Sorting { get; set; }
	}
}
