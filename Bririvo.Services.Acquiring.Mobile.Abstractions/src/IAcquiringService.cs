using System.Net.Mail;
using Bririvo.Common;
using Bririvo.Services.Acquiring.Abstractions;

namespace Bririvo.Services.Acquiring.Mobile.Abstractions;

/// <summary>
/// Payments through the bank page: orders of a patient or a pay token, new orders and their status.
/// </summary>
public interface IAcquiringService
{
    Task<ReadyForPayResult> GetIsReadyForPayAsync();
    Task<MethodResult<PayOrdersResult>> GetPayOrdersAsync(string payToken);
    Task<MethodResult<PayOrdersResult>> GetPayOrdersAsync(Guid patientId, string payToken = null);
    Task<MethodResult<PayOrdersResult>> GetDemoPayOrdersAsync();
    Task<MethodResult<OrderCreateResult>> CreateOrderAsync(Guid merchantOrderId, long amount, bool isPreAuth, string payer, string description, OrderCreateOptionalParams optional);
    Task<MethodResult<OrderCreateResult>> CreateDepositOrderAsync(long amount, string payer, MailAddress email, Guid patientId);
    Task<MethodResult<bool>> CompleteOrderAsync(string bankOrderId);
    Task<MethodResult<BankOrderStatus>> GetBankOrderStatusAsync(string bankOrderId);
}
