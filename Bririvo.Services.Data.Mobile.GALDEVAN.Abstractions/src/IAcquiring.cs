/*
 * Declares asynchronous payment operations whose results come wrapped in MethodResult, using types
 * from the acquiring abstractions: readiness, order lookup by pay token or patient, order creation
 * and bank order status.
 */
using System.Net.Mail;
using Bririvo.Common;
using Bririvo.Services.Acquiring.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IAcquiring
{
	Task<MethodResult<ReadyForPayResult>> GetIsReadyForPay();

	Task<MethodResult<PayOrdersResult>> GetPayOrdersByPayToken(string payToken);

	Task<MethodResult<PayOrdersResult>> GetPayOrdersByPatient(Guid patientId, string? payToken);

	Task<MethodResult<PayOrdersResult>> GetDemoPayOrders();

	Task<MethodResult<OrderCreateResult>> CreateOrder(Guid merchantOrderId, long amount, bool isPreAuth, string? payer,
		string description, string? email, int? billGroupId, List<Guid> billIds, Guid? patientId, string? payToken,
		string? paidColor);

	/// <summary>
	/// Unlike CreateOrder, this method takes email as a MailAddress, so callers must parse the
	/// address first, and a malformed one throws before this call is reached.
	/// </summary>
	Task<MethodResult<OrderCreateResult>> CreateDepositOrder(long amount, string payer, MailAddress? email,
		Guid patientId);

	Task<MethodResult<BankOrderStatus>> GetBankOrderStatus(string bankOrderId);
}
