/*
 * Defines a billed service line whose amount is price times quantity. Alongside it are result
 * holders for a list of payable orders with payer details, and for a pay-readiness check with an
 * optional suspension message.
 */
using Newtonsoft.Json;

namespace Bririvo.Services.Acquiring.Abstractions;

public class PayOrderService
{
    public string? Code { get; set; }

    public string? Title { get; set; }

    public string? Comment { get; set; }

    public long Price { get; set; }

    public int Quantity { get; set; }

    [JsonIgnore]
    public long Amount => Price * Quantity;
}

public class PayOrdersResult(List<PayOrder> orders)
{
    /// <summary>
    /// Orders is fixed at construction, and only the list's contents can change.
    /// </summary>
    public List<PayOrder> Orders { get; } = orders;

    public string? Payer { get; set; }

    public string? Email { get; set; }

    public string? PayToken { get; set; }

    public Guid? PatientId { get; set; }

    public string? OrderGroupsMessage { get; set; }
}

public class ReadyForPayResult
{
    public bool IsReadyForPay { get; set; }

    public string? SuspendedMessage { get; set; }
}
