/*
 * Gives the mobile app its payment operations. Most methods forward to the Acquiring member of the
 * data service and return its MethodResult unchanged. GetIsReadyForPayAsync returns only the
 * payload. CompleteOrderAsync adds its own logic: it checks the bank order status and turns a
 * missing or unpaid status into a message for the user. For a paid order it reports success and,
 * for patients, clears the payment-related cache.
 */
using System;
using System.Net.Mail;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Acquiring.Abstractions;
using Bririvo.Services.Acquiring.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Patients.Mobile.Abstractions;

namespace Bririvo.Services.Acquiring.Mobile.GALDEVAN
{
    public class AcquiringService : IAcquiringService
    {
        private readonly IDataService _dataService;
        private readonly IPatientService _patientService;

        public AcquiringService(IDataService dataService, IPatientService patientService)
        {
            _dataService = dataService;
            _patientService = patientService;
        }

        public async Task<ReadyForPayResult> GetIsReadyForPayAsync()
        {
            // Only Data is passed back, so any message on the data-service result is lost and the
            // caller may receive null.
            var result = await _dataService.Acquiring.GetIsReadyForPay();

            return result.Data;
        }

        public async Task<MethodResult<PayOrdersResult>> GetPayOrdersAsync(
            string payToken
            )
        {
            return await _dataService.Acquiring.GetPayOrdersByPayToken(payToken);
        }

        public async Task<MethodResult<PayOrdersResult>> GetPayOrdersAsync(
            Guid patientId,
            string payToken = null
            )
        {
            return await _dataService.Acquiring.GetPayOrdersByPatient(
                patientId,
                payToken
                );
        }

        public async Task<MethodResult<PayOrdersResult>> GetDemoPayOrdersAsync()
        {
            return await _dataService.Acquiring.GetDemoPayOrders();
        }

        public async Task<MethodResult<OrderCreateResult>> CreateOrderAsync(
            Guid merchantOrderId,
            long amount,
            bool isPreAuth,
            string payer,
            string description,
            OrderCreateOptionalParams optional
            )
        {
            // A null optional sends null for every optional argument, and the email is reduced to
            // its address string, while CreateDepositOrderAsync passes the MailAddress itself.
            return await _dataService.Acquiring.CreateOrder(
                merchantOrderId,
                amount,
                isPreAuth,
                payer,
                description,
                optional?.Email?.Address,
                optional?.BillGroupId,
                optional?.BillIds,
                optional?.PatientId,
                optional?.PayToken,
                optional?.PaidColor
                );
        }

        public async Task<MethodResult<OrderCreateResult>> CreateDepositOrderAsync(
            long amount,
            string payer,
            MailAddress email,
            Guid patientId
            )
        {
            return await _dataService.Acquiring.CreateDepositOrder(
                amount,
                payer,
                email,
                patientId
                );
        }

        public async Task<MethodResult<bool>> CompleteOrderAsync(
            string bankOrderId
            )
        {
            // Data starts as false, so every early return below reports the order as not
            // completed.
            var result = new MethodResult<bool>();

            var bankStatus = await GetBankOrderStatusAsync(bankOrderId);

            // A null result from the status call is treated as a failed lookup and gets an error
            // message telling the user the payment information will refresh in a few minutes.
            if (bankStatus == null)
            {
                result.UserErrorMessage = "Не удалось получить статус платежа. Информация о платеже обновится через несколько минут.";

                return result;
            }

            // A non-null result with null Data falls through and returns false with no message,
            // and nothing from bankStatus is copied over.
            if (bankStatus.Data != null)
            {
                if (!bankStatus.Data.IsPaid)
                {
                    // An unpaid order is reported as an info message rather than an error, and it
                    // shows the bank's type description for the current status.
                    result.UserInfoMessage = "Платеж не был выполнен. Текущий статус - \"" + bankStatus.Data.TypeDescription + "\"";

                    return result;
                }

                result.Data = true;

                //NOTE: Платеж выполнен и сделаем так, чтобы списки информации о подготовке и платежах обновились
                var isPatient = await _patientService.GetIsPatientAsync();

                // Only patient users have cached payment data to clear.
                if (isPatient)
                {
                    await _patientService.ClearPaymentRelatedCacheAsync();
                }
            }

            return result;
        }

        /// <summary>
        /// CompleteOrderAsync also calls this, so changes here affect completion.
        /// </summary>
        public async Task<MethodResult<BankOrderStatus>> GetBankOrderStatusAsync(string bankOrderId)
        {
            return await _dataService.Acquiring.GetBankOrderStatus(bankOrderId);
        }
    }
}
