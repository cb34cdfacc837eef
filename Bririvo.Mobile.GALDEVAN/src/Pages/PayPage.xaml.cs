/*
 * Loads the bills a user can pay and turns a chosen bill group into a payment order. A pay token
 * from the navigation query picks the bill source first, then the current patient's contract, then
 * demo mode. Loading fills the payer, email, patient id and token, and enables the agreement
 * controls; CreateOrderAsync reads those same fields and SelectedGroup. So payment data has to be
 * retrieved before an order is created.
 */
using System.Net.Mail;
using System.Windows.Input;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using Bririvo.Common;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Acquiring.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PayPage : AppPayPageBase, IQueryAttributable
{
    /// <summary>
    /// Both fields are overwritten on each successful load and are then sent along with the created
    /// order.
    /// </summary>
    private Guid? _patientId = null;
    private string _payToken = null;

    public PayPage()
    {
        this.InitializeComponent();

        // The command parameter is cast directly to PayOrderGroup, so a parameter of any other
        // type throws InvalidCastException.
        SelectGroupCommand = new Command((group) => this.SelectedGroup = (PayOrderGroup)group);
    }

    public override void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        base.ApplyQueryAttributes(query);

        // A token supplied here makes the next load fetch bills by token instead of through
        // patient lookups.
        if (query.ContainsKey("payToken"))
            _payToken = (string)query["payToken"];
    }

    protected override async Task<AppPayPageBasePaymentData> RetrievePaymentDataAsync(bool refresh)
    {
        AppPayPageBasePaymentData result = new();

        // Both agreements start disabled on every load. Each is re-enabled further down only when
        // the loaded data calls for it.
        this.hospitalPrepayAgreement.Disable();
        this.personalDataAgreement.Disable();

        MethodResult<PayOrdersResult> dataResult = null;

        // If no branch matches, dataResult stays null and the returned result has neither a
        // warning nor any data.
        if (_payToken != null)
        {
            dataResult = await this.AcquiringService.GetPayOrdersAsync(_payToken);
        }
        else if (await PatientService.GetIsPatientAsync())
        {
            var contract = await this.PatientService.GetCurrentContractAsync(false);

            if (!contract.IsPayAllowed)
            {
                result.WarningMassage = $"Оплата для амбулаторной карты <b>{contract.Card}</b> недоступна.";
                return result;
            }
            dataResult = await this.AcquiringService.GetPayOrdersAsync(contract.Id, null);
        }
        else if (PatientService.GetIsDemoMode())
        {
            dataResult = await this.AcquiringService.GetDemoPayOrdersAsync();
        }

        if (dataResult is not null)
        {
            if (dataResult.Data is null)
            {
                // The generic "no bills found" text is used only when the service supplies no
                // user-facing message.
                result.WarningMassage = dataResult.UserErrorMessage ?? "Счета на оплату не найдены.";
                return result;
            }

            if (dataResult.Data.Orders.Where(o => o.TypeId == "hospital_prepay").Any())
            {
                this.hospitalPrepayAgreement.EnableAsync();
            }

            if(dataResult.Data.PayToken is not null)
            {
                this.personalDataAgreement.EnableAsync();
            }

            this._patientId = dataResult.Data.PatientId;
            // The stored token is replaced by the response's value, which may be null.
            this._payToken = dataResult.Data.PayToken;
            this.PayerText = dataResult.Data.Payer;
            this.EmailText = dataResult.Data.Email;

            AcquiringGroupsMessage = dataResult.Data.OrderGroupsMessage;

            var groups = dataResult.Data.Orders.AsPayOrderGroups();
            result.IsPayAllowed = true;
            result.Data = groups;

            // With exactly one order, its group is preselected, so the user goes straight to that
            // group.
            if (dataResult.Data.Orders.Count == 1)
                this.SelectedGroup = groups.First();
        }

        return result;
    }
    protected override async Task NavigateAsync(object obj)
    {
        if (obj is string text)
        {
            if (text == "ShowOrders")
            {
                // Clearing the selection returns the view to the list of groups.
                this.SelectedGroup = null;
            }
        }
    }

    protected override async Task<MethodResult<OrderCreateResult>> CreateOrderAsync(string payer, MailAddress email)
    {
        MethodResult<OrderCreateResult> result = new();

        // The checks run in order, and the first failure is returned without calling the service.
        if (!this.hospitalPrepayAgreement.IsValid(out var hospitalPrepayAgreementMessage))
        {
            result.UserErrorMessage = hospitalPrepayAgreementMessage;
            return result;
        }

        if (!this.personalDataAgreement.IsValid(out var personalDataAgreementMessage))
        {
            result.UserErrorMessage = personalDataAgreementMessage;
            return result;
        }

        if (this.SelectedGroup is null)
        {
            result.UserErrorMessage = "Выберите счета для оплаты.";
            return result;
        }

        // For example, selected descriptions "A" and "B" give the purpose "A; B"; with none
        // selected, the purpose is null.
        var purpose = this.SelectedGroup.SelectedDescriptions.Any() ? string.Join("; ", this.SelectedGroup.SelectedDescriptions) : null;

        // A new Guid is generated on every call. PaidColor comes from the first selected order
        // that has one.
        result = await this.AcquiringService.CreateOrderAsync(Guid.NewGuid(), this.SelectedGroup.SelectedAmount, true, payer, purpose, new OrderCreateOptionalParams
        {
            BillGroupId = SelectedGroup.GroupId,
            BillIds = SelectedGroup.SelectedOrders.Select(o => o.Id).ToList(),
            Email = email,
            PaidColor = SelectedGroup.SelectedOrders.Where(o => o.PaidColor is not null).FirstOrDefault()?.PaidColor,
            PayToken = _payToken,
            PatientId = _patientId,
        });

        return result;
    }
}
