using CommunityToolkit.Mvvm.ComponentModel;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// What the patient's page shows: the card, the pass, car pass and payment texts, the buttons
/// that the settings allow, and the marks of new results and of unviewed notifications.
/// </summary>
public partial class PatientPageModel : ObservableObject
{
    [ObservableProperty] private bool _isDemoMode;
    [ObservableProperty] private string? _userName;
    [ObservableProperty] private PatientContract? _contract;
    [ObservableProperty] private string? _contractText;
    [ObservableProperty] private string? _contractWarningText;
    [ObservableProperty] private bool _switchCardEnabled;
    [ObservableProperty] private string? _qrPassText;
    [ObservableProperty] private string? _carPassText;
    [ObservableProperty] private string? _carPassButtonText;
    [ObservableProperty] private string? _payText;
    [ObservableProperty] private string? _payButtonText;
    [ObservableProperty] private bool _isAuthQrButtonVisible;
    [ObservableProperty] private bool _isIosSecurityWarningVisible;
    [ObservableProperty] private bool _isTelegramButtonVisible;
    [ObservableProperty] private bool _isUnviewedPushExists;
    [ObservableProperty] private bool _isNewConsultation;
    [ObservableProperty] private bool _isNewManipulation;
    [ObservableProperty] private bool _isNewLaboratory;
    [ObservableProperty] private bool _isNewRay;
    [ObservableProperty] private bool _isNewFunctional;
    [ObservableProperty] private bool _isNewEndoscopy;
    [ObservableProperty] private bool _isNewHistology;
}
