/*
 * Base for pages that take an online payment: the subclass supplies the payment data and creates
 * the order, and this class handles the readiness check, the payer form and the bank round trip.
 * RetrieveDataAsync loads the data, turns payment off when acquiring is not ready, and prefills
 * payer and email. Pay saves them on the visitor, creates the order, keeps its bank order id and
 * opens the bank form in a web view. When the page appears again or a NavigatedToWebPayment event
 * arrives, TryCompletePaymentAsync completes the order by that id. On success it flags the page
 * passed in the query for refresh and pops itself.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Common.Extensions;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages;
using Bririvo.Services.Acquiring.Abstractions;
using Bririvo.Services.Acquiring.Mobile.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages.Base
{
    public abstract partial class AppPayPageBase : AppDetailsPage, IQueryAttributable
    {
        #region properties
        /// <summary>
        /// Разрешена ли оплата; false, если оплата невозможно по технический причинам.
        /// </summary>
        [AutoBindable]
        bool _isPayAllowed;

        /// <summary>
        /// Сообщение о недоступности оплаты.
        /// </summary>
        [AutoBindable]
        string _warningMessage;

        /// <summary>
        /// Плательщик.
        /// </summary>
        [AutoBindable]
        string _payerText;

        /// <summary>
        /// Электронный адрес.
        /// </summary>
        [AutoBindable]
        string _emailText;

        /// <summary>
        /// Сообщение об ошибке.
        /// </summary>
        [AutoBindable]
        string _errorMessage;

        /// <summary>
        /// Команда оплаты.
        /// </summary>
        [AutoBindable]
        IAsyncRelayCommand _payCommand;

        /// <summary>
        /// Сервис для работы с платежами.
        /// </summary>
        protected IAcquiringService AcquiringService { get; }

        /// <summary>
        /// Page given through the refreshDataPage query key. After a completed payment it is told
        /// to load with refresh and this page is popped.
        /// </summary>
        AppDataPageBase _refreshDataPage;
        /// <summary>
        /// Set by Pay once the order is created and read by TryCompletePaymentAsync; while it is
        /// null no completion is attempted.
        /// </summary>
        string _bankOrderId;
        #endregion

        #region constructors
        public AppPayPageBase()
        {
            // Resolved from the app's service container, so App.Current and its Services must
            // exist before any subclass is constructed.
            this.AcquiringService = App.Current.Services.GetService<IAcquiringService>();

            this.PayCommand = new AsyncRelayCommand(this.Pay);
        }
        #endregion

        #region methods

        protected override async Task<object> RetrieveDataAsync(bool refresh)
        {
            // A null result from the subclass ends the load before the payment flags are changed.
            var paymentData = await this.RetrievePaymentDataAsync(refresh);
            if (paymentData == null)
            {
                return null;
            }

            this.IsPayAllowed = paymentData.IsPayAllowed;
            this.WarningMessage = paymentData.WarningMassage;

            // The acquiring service is asked only when the payment data allows paying, and a null
            // answer ends the load.
            if (this.IsPayAllowed)
            {
                var isReadyForPayResult = await this.AcquiringService.GetIsReadyForPayAsync();
                if (isReadyForPayResult == null)
                {
                    return null;
                }

                // When acquiring is suspended, its message replaces the warning and the data is
                // returned early, skipping the payer and email prefill.
                if (!isReadyForPayResult.IsReadyForPay)
                {
                    this.IsPayAllowed = false;
                    this.WarningMessage = isReadyForPayResult.SuspendedMessage;

                    return paymentData.Data;
                }
            }


            var visitor = await this.VisitorService.GetVisitorAsync();

            // ??= fills only a null field, so text the user typed survives a refresh. The email
            // comes from the signed-in user, else the visitor's last confirmed address, else the
            // visitor's email.
            this.EmailText ??= this.UserService.User?.Email?.Address ?? visitor.LastConfirmedEmail?.Address ?? visitor.Email?.Address;
            this.PayerText ??= visitor.Payer;

            return paymentData.Data;
        }

        protected override async Task OnAppEventAsync(AppEventMessageType type)
        {
            await base.OnAppEventAsync(type);

            if (type == AppEventMessageType.NavigatedToWebPayment)
            {
                await this.TryCompletePaymentAsync();
            }
        }

        protected override async Task OnAppearingAsync()
        {
            await base.OnAppearingAsync();

            // Checking on appearing covers the return to this page after the web view page is
            // popped.
            await this.TryCompletePaymentAsync();
        }

        private async Task TryCompletePaymentAsync()
        {
            if (this._bankOrderId != null)
            {
                this.SetVisualState(AppPageVisualState.Loading);
                this.LoadingMessage = "Проверка платежа...";

                // completeResult.Data is the success flag for the order stored by Pay.
                var completeResult = await this.AcquiringService.CompleteOrderAsync(this._bankOrderId);

                if (!completeResult.Data)
                {
                    this.ErrorMessage = completeResult.UserErrorMessage ?? completeResult.UserInfoMessage;

                    this.SetVisualState(AppPageVisualState.Default);

                    return;
                }

                if (this._refreshDataPage != null)
                {
                    // The loading state is left as it is because this page is popped next; the
                    // target page gets LoadDataWithRefresh as its load behaviour.
                    this._refreshDataPage.LoadDataBehavior = AppDataPageBase.LoadDataBehaviorName.LoadDataWithRefresh;

                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.PopAsync();
                    });
                }
                else
                {
                    this.SetVisualState(AppPageVisualState.Default);
                }
            }
        }

        private async Task Pay()
        {
            // Payer text is cleaned of extra spaces and capitalized. EmailText must hold a valid
            // address, since MailAddress throws on null, empty or malformed text here, before the
            // try below.
            var payer = this.PayerText.CleanupSpaces().Capitalize(true);
            var email = new MailAddress(this.EmailText);

            var visitor = await this.VisitorService.GetVisitorAsync();
            visitor.Payer = payer;
            visitor.Email = email;
            // The save is started but not awaited, so payment goes on without waiting for it.
            _ = this.VisitorService.SaveVisitorAsync();

            // In demo mode no order is created, and a warning is sent through the messenger
            // instead.
            if (!this.PatientService.GetIsDemoMode())
            {
                this.SetVisualState(AppPageVisualState.Loading);

                try
                {
                    var orderCreateResult = await this.CreateOrderAsync(payer, email);

                    if (orderCreateResult.Data == null)
                    {
                        this.SetVisualState(AppPageVisualState.Default);
                        this.ErrorMessage = orderCreateResult.UserErrorMessage;

                        return;
                    }

                    // The id is stored before the bank form opens, so the completion check on
                    // return can find the order.
                    this._bankOrderId = orderCreateResult.Data.BankOrderId;

                    // A FormUrl that is not a valid absolute URI throws here and is reported by
                    // the catch below.
                    var page = new ContentPage
                    {
                        Content = new AppWebView
                        {
                            Source = new Uri(orderCreateResult.Data.FormUrl),
                        },
                    };

                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.PushAsync(page);
                    });
                }
                catch (Exception ex)
                {
                    this.SetVisualState(AppPageVisualState.Default);
                    // Any failure puts the page back in its default state with a connection hint
                    // followed by the exception message.
                    this.ErrorMessage = "При оплате возникла ошибка. Пожалуйста, проверьте подключение к интернету. " + ex.Message;
                }
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData("Онлайн оплата недоступна в демонстрационном режиме.")
                {
                    Title = "Демо-режим",
                }));
            }
        }


        public virtual void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            // A missing key, or a value of another type, leaves the page stored earlier unchanged.
            if (query.ContainsKey("refreshDataPage"))
            {
                if (query["refreshDataPage"] is AppDataPageBase refreshDataPage)
                {
                    this._refreshDataPage = refreshDataPage;
                }
            }
        }
        #endregion

        #region abstract

        /// <summary>
        /// Implemented by the subclass. A result with null Data is shown through UserErrorMessage;
        /// otherwise Data supplies BankOrderId and FormUrl.
        /// </summary>
        protected abstract Task<MethodResult<OrderCreateResult>> CreateOrderAsync(string payer, MailAddress email);

        /// <summary>
        /// Implemented by the subclass. Returning null ends the load, and Data is what
        /// RetrieveDataAsync returns.
        /// </summary>
        protected abstract Task<AppPayPageBasePaymentData> RetrievePaymentDataAsync(bool refresh);
        #endregion
    }
}
