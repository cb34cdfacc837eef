/*
 * Completion outcome: bank order id, amount, and the held and authorized flags.
 */
namespace Bririvo.Services.Acquiring.Abstractions;

public class OrderCompleteResult
{
    public string? BankOrderId { get; set; }

    public long Amount { get; set; }

    public bool IsHolded { get; set; }

    public bool IsAuthorized { get; set; }
}
