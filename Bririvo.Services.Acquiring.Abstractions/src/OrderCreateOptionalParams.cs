/*
 * Holds the optional inputs for creating a bank order, along with the created order's id and an
 * optional payment form URL.
 */
using System.Net.Mail;
using Newtonsoft.Json;
using Bririvo.Common;

namespace Bririvo.Services.Acquiring.Abstractions;

public class OrderCreateOptionalParams
{
    /// <summary>
    /// Json.NET reads and writes Email through MailAddressJsonConverter instead of its default
    /// handling.
    /// </summary>
    [JsonConverter(typeof(MailAddressJsonConverter))]
    public MailAddress? Email { get; set; }

    public int? BillGroupId { get; set; }

    public List<Guid>? BillIds { get; set; }

    public Guid? PatientId { get; set; }

    public string? PayToken { get; set; }

    public string? PaidColor { get; set; }
}

public class OrderCreateResult
{
    public string BankOrderId { get; set; } = null!;

    public string? FormUrl { get; set; }
}
