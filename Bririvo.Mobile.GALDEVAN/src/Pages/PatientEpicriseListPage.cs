/*
 * Lists inpatient discharge epicrises and shares a selected one as a PDF file. Each epicrise is
 * wrapped in a bindable list item whose busy flag the share operation toggles, so the list can
 * show progress per item. In demo mode, selection only shows a warning. Otherwise the current
 * contract supplies the patient part of the file name and the contract id for the PDF request, and
 * the device service shares a file in the cache directory.
 */
using CommunityToolkit.Mvvm.Messaging;
using Maui.BindableProperty.Generator.Core;
using Bririvo.Common.Extensions;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Mobile.GALDEVAN.Controls;
using Microsoft.Maui.Storage;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientEpicriseListPage : PatientListPage
{
    public PatientEpicriseListPage()
    {
        Title = "Выписные эпикризы стационара";
        EmptyText = "Выписные эпикризы стационара отсутствуют.";
        Content = new PatientEpicriseList();
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh) => (PatientService.GetIsDemoMode()
            ? (await DataService.Patients.GetDemoPatientEpicrises(refresh))?.Data
            : await PatientService.GetEpicrisesAsync(refresh))
        ?.Select(o => new PatientEpicriseListItem(o));

    protected override async Task NavigateAsync(object obj)
    {
        if (PatientService.GetIsDemoMode())
        {
            WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData("Данная функция недоступна в демонстрационном режиме.") {Title = "Демо-режим"}));
            return;
        }

        if (obj is PatientEpicriseListItem epicrise)
            await ShareAsync(epicrise);
    }

    private async Task ShareAsync(PatientEpicriseListItem epicrise)
    {
        var contract = await PatientService.GetCurrentContractAsync();
        var deviceService = DeviceService;
        // The name joins the title, the hospitalization and discharge dates as dd.MM.yyyy, and the
        // anonymized patient name and card. It passes through ToValidFileName before being
        // combined with the cache directory.
        var filePath = Path.Combine(FileSystem.CacheDirectory,
                                    $"Выписной_эпикриз_{epicrise.Epicrise.Title}_{epicrise.Epicrise.Hospitalized:dd.MM.yyyy}-{epicrise.Epicrise.CheckedOut:dd.MM.yyyy}--пациент_{contract.AnonymizedName}_({contract.Card}).pdf".ToValidFileName());

        // The two callbacks set and then clear IsShareBusy on this item, and any error text is
        // sent as a warning titled as an error.
        await deviceService.ShareFileAsync(filePath,
                                           DataService.Patients.GetPatientEpicrisePdf(contract.Id, epicrise.Epicrise.Id),
                                           () => epicrise.IsShareBusy = true,
                                           () => epicrise.IsShareBusy = false,
                                           error => WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(error) {Title = "Ошибка"})));
    }
}

public partial class PatientEpicriseListItem : BindableObject
{
    public PatientEpicriseListItem(PatientEpicrise epicrise) => Epicrise = epicrise;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private PatientEpicrise _epicrise = null!;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private bool _isShareBusy;
}
