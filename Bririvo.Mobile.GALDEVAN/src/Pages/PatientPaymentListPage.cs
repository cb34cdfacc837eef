/*
 * Shows the patient's account operation history, using demo payments in demo mode and live
 * payments otherwise. It then groups the payments by calendar day, and each header sums that day's
 * top-ups and charges.
 */
using Bririvo.Common.Extensions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientPaymentListPage : PatientListPage
{
    public PatientPaymentListPage()
    {
        Title = "История операций по счёту";
        EmptyText = "Операции по счёту не найдены.";

        Content = new PatientPaymentList { IsGrouped = true };
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        if (PatientService.GetIsDemoMode())
        {
            var demoData = await DataService.Patients.GetDemoPatientPayments(refresh);
            return demoData?.Data;
        }
        return await PatientService.GetPaymentsAsync(refresh);
    }

    protected override IEnumerable<object> CreateDataItems(IEnumerable<object> filtered)
    {
        var result = new List<TitleGroup>();
        var items = filtered.Cast<PatientPayment>();
        // Date.Date drops the time, so all payments of one day share a group, and the groups
        // follow first-appearance order.
        foreach (var date in items.Select(o => o.Date.Date).Distinct())
        {
            var groupItems = items.Where(o => o.Date.Date == date);
            var income = groupItems.Where(o => o.Amount > 0).Sum(o => o.Amount);
            // Positive amounts count as top-ups and negative ones as charges, and the negative sum
            // is made positive for display: amounts of -300 and -200 give 500. Zero amounts fall
            // in neither total.
            var expenses = Math.Abs(groupItems.Where(o => o.Amount < 0).Sum(o => o.Amount));

            var group = new TitleGroup(date.ToString("dd MMMM yyyy"),
                $"Всего пополнений на {income.GetRoubleText()}, списаний на {expenses.GetRoubleText()}");
            result.Add(group);
            foreach (var item in items.Where(o => o.Date.Date == date))
            {
                group.Add(item);
            }
        }

        return result;
    }
}
