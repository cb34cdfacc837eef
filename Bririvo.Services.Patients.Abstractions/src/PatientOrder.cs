/*
 * A patient's order, listing its services with unit price and quantity, together with a paid-state
 * color code.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Newtonsoft.Json;

	public class PatientOrder
	{
		public Guid Id { get; set; }
		public DateTime Date { get; set; }
		public int GroupId { get; set; }
		public String Description { get; set; }
		/// <summary>
		/// Код цвета в формате RGBA, шаблон: rgba(0, 0, 0, 0.24)
		/// </summary>
		public String PaidColor { get; set; }
		public List<PatientOrderService> Services { get; set; }

		[JsonIgnore]
		public long Amount => this.Services.Sum(o => o.Price * o.Quantity);

		public class PatientOrderService
		{
			public String Code { get; set; }
			public String Name { get; set; }
			public Int64 Price { get; set; }
			public Int32 Quantity { get; set; }
		}
	}
}
