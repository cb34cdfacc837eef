/*
 * Holds one car pass's identity, date, permission flags, vehicle details and payment state as
 * settable properties, with no logic.
 */
using System;

namespace Bririvo.Services.Passes.Abstractions;

public class CarPass()
{
	public Guid Id { get; set; }

	public DateTime Date { get; set; }

	public bool IsPayAllowed { get; set; }

	public bool IsEditAllowed { get; set; }

	public string CarModel { get; set; }

	public string CarNumber { get; set; }

	public string PayToken { get; set; }

	/// <summary>
	/// Set independently of PayToken and ReceiptUrl; nothing here keeps them consistent.
	/// </summary>
	public bool IsPaid { get; set; }

	public string ReceiptUrl { get; set; }

	public string StateDescription { get; set; }
}
