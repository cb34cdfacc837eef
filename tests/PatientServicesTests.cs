/*
 * Tests the patient, visitor and acquiring services taken from MobileServicesTestsBase through
 * Get, against the server at Url. A test signs in or out by sending a UserEventMessage on the
 * default messenger, which the services react to. Payment results are driven by posting the bank's
 * callback straight to the server.
 */
using System.Text;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Services.Acquiring.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Patients.Mobile.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Services.Visitors.Mobile.Abstractions;
using CommunityToolkit.Mvvm.Messaging;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>User events and demo mode are app-wide, so these run alone.</summary>
[CollectionDefinition(nameof(PatientServicesTests), DisableParallelization = true)]
public class PatientServicesCollection;

[Collection(nameof(PatientServicesTests))]
public class PatientServicesTests : MobileServicesTestsBase
{
    [Fact]
    public void SignInEndsDemoModeAndEachChangeIsAnnouncedOnce()
    {
        var patients = Get<IPatientService>();
        // Demo mode is turned off before subscribing, so the test starts from a known state and
        // that change is not recorded.
        patients.SetIsDemoMode(false);
        var sent = new List<PatientEventMessageType>();
        WeakReferenceMessenger.Default.Register<PatientEventMessage>(this, (_, m) => sent.Add(m.Value));

        patients.SetIsDemoMode(true);
        // The second enable is a duplicate and sends nothing. Sign-in then turns demo mode off,
        // leaving exactly two messages.
        patients.SetIsDemoMode(true);
        WeakReferenceMessenger.Default.Send(new UserEventMessage(UserEventMessageType.UserSignedIn));

        Assert.False(patients.GetIsDemoMode());
        Assert.Equal([PatientEventMessageType.PatientDemoModeEnabled, PatientEventMessageType.PatientDemoModeDisabled], sent);
    }

    [Fact]
    public async Task VisitorIsLoadedOnceSavedWhenChangedAndDroppedOnSignOut()
    {
        var visitors = Get<IVisitorService>();
        var site = Get<IDataService>().Visitors;
        var visitor = (await visitors.GetVisitorAsync())!;
        // The first load is cached, and later calls return that same instance.
        Assert.Same(visitor, await visitors.GetVisitorAsync());

        visitor.City = "Тверь";
        await visitors.SaveVisitorAsync();
        var saved = (await site.GetVisitor()).Data;
        Assert.Equal("Тверь", saved.City);
        await visitors.SaveVisitorAsync();
        // Saving with nothing changed leaves the server's LastUpdated stamp as it was.
        Assert.Equal(saved.LastUpdated, (await site.GetVisitor()).Data.LastUpdated);

        WeakReferenceMessenger.Default.Send(new UserEventMessage(UserEventMessageType.UserSignedOut));
        // Sign-out drops the cached visitor, so the next read loads a new instance.
        Assert.NotSame(visitor, await visitors.GetVisitorAsync());
    }

    [Theory]
    [InlineData(null, false, "Платеж не был выполнен. Текущий статус - \"Ожидание оплаты\"")]
    [InlineData("declined", false, "Платеж не был выполнен. Текущий статус - \"Операция отклонена\"")]
    [InlineData("deposited", true, null)]
    public async Task PaymentCompletesOnlyWhenTheBankPaidIt(string? bankOperation, bool paid, string? info)
    {
        var acquiring = Get<IAcquiringService>();
        var order = (await acquiring.CreateOrderAsync(Guid.NewGuid(), 150000, false, "Смирнова Е. В.", "Пропуск", null)).Data;
        if (bankOperation != null)
        {
            // This is the bank's notification for the order: mdOrder names it, operation gives the
            // event, and status is 1 only in the paid case. With no callback, the order stays
            // awaiting payment.
            var callback = $"{{\"mdOrder\":\"{order.BankOrderId}\",\"operation\":\"{bankOperation}\",\"status\":{(paid ? 1 : 0)}}}";
            using var http = new HttpClient();
            (await http.PostAsync($"{Url}/Acquiring/OperationCallback", new StringContent(callback, Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
        }

        // Data is true only for a deposited order. Otherwise UserInfoMessage quotes the current
        // status in Russian.
        var result = await acquiring.CompleteOrderAsync(order.BankOrderId);

        Assert.Equal(paid, result.Data);
        Assert.Equal(info, result.UserInfoMessage);
    }
}
