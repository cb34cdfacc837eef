/*
 * Holds a bank's report on an order: its amount, date and status code, plus a derived paid flag
 * and a Russian status text, both of which Json.NET leaves out.
 */
using Newtonsoft.Json;

namespace Bririvo.Services.Acquiring.Abstractions;

public class BankOrderStatus
{
    public long Amount { get; set; }

    public DateTime Date { get; set; }

    public BankOrderStatusCode Code { get; set; }

    /// <summary>
    /// Only Holded and Authorized count as paid, and CancelPending, Refunded and the other codes do
    /// not.
    /// </summary>
    [JsonIgnore]
    public bool IsPaid => Code is BankOrderStatusCode.Holded or BankOrderStatusCode.Authorized;

    [JsonIgnore]
    public string? TypeDescription =>
        Code switch
        {
            BankOrderStatusCode.Registered => "Ожидание оплаты",
            BankOrderStatusCode.Holded => "Сумма захолдирована (ожидание авторизации)",
            BankOrderStatusCode.Authorized => "Платеж выполнен",
            BankOrderStatusCode.Canceled => "Платеж отменен",
            BankOrderStatusCode.Refunded => "Выполнен возврат средств",
            BankOrderStatusCode.CancelPending => "В процессе отмены",
            BankOrderStatusCode.Declined => "Операция отклонена",
            _ => null
        };
}
