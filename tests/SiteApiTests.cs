using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>The site API stand-in answers the app's own DataService (015) over NetService (019) and its cookies.</summary>
public class SiteApiTests : IAsyncLifetime
{
    private static readonly Guid Patient = Guid.Parse("c0000000-0000-0000-0000-000000000001");
    private WebApplication _app = null!;
    private IDataService _data = null!;

    public async Task InitializeAsync()
    {
        (_app, var url) = await SiteApi.Server.StartAsync();
        var services = new ServiceCollection().AddLogging();
        services.AddNetService();
        services.AddDataCacheService(o => o.CacheDatabasePath = Path.Combine(Path.GetTempPath(), $"siteapi-{Guid.NewGuid()}.db"));
        services.AddDataService_GALDEVAN(o => (o.ApiBaseUrl, o.ApiSecretParam, o.ApiSecretValue) = (url, "X-Api-Secret", "local-site-api-secret"));
        _data = services.BuildServiceProvider().GetRequiredService<IDataService>();
    }

    public async Task DisposeAsync() => await _app.DisposeAsync();

    [Fact]
    public async Task EmployeesOfADepartmentAreThoseOfTheSeed()
    {
        var result = await _data.Employees.GetEmployeesByDepartment(2, refresh: true);
        Assert.Equal(["Петрова"], result.Data.Select(e => e.LastName));
    }

    [Theory]
    [InlineData(1, "Хирургическое отделение", 2)]
    [InlineData(9, null, 0)]
    public async Task DepartmentDetailsByIdOrNotFound(int id, string? name, int operations)
    {
        var result = await _data.Departments.GetDepartmentDetails(id, refresh: true);
        Assert.Equal(name, result.Data?.Name);
        Assert.Equal(operations, result.Data?.OperationCount ?? 0);
        Assert.Equal(name == null, result.UserErrorMessage != null);
    }

    [Theory]
    [InlineData("Patient-2026", true)]
    [InlineData("wrong", false)]
    public async Task SignInChecksThePasswordAndGivesTheContracts(string password, bool success)
    {
        var signIn = await _data.Users.SignIn("test.patient@mail.example", password, false);
        Assert.Equal(success, signIn.Data.IsSuccess);
        Assert.Equal(success, signIn.UserErrorMessage == null);
        var contracts = await _data.Patients.GetAvailableContracts(refresh: true);
        Assert.Equal(success ? 2 : 0, contracts?.Data?.Count ?? 0);
    }

    [Fact]
    public async Task BookedTimeShowsInTheAppointmentsAndTakesTheSlot()
    {
        await _data.Users.SignIn("test.patient@mail.example", "Patient-2026", false);
        var slot = (await _data.Employees.GetEmployeeSchedules([3], refresh: true)).Data.Single();

        var booked = await _data.Appointments.AddAppointment(Patient, new() { [3] = slot.FromDate }, new());

        Assert.True(booked.Data);
        var appointments = await _data.Patients.GetPatientAppointments(Patient, refresh: true);
        Assert.Contains(appointments.Data, a => a.Employee?.Id == 3 && a.FromDate == slot.FromDate);
        Assert.False((await _data.Employees.GetEmployeeSchedules([3], refresh: true)).Data.Single().IsAvailable);
    }
}
