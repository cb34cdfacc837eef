using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// What the pass page shows: the pass image with its instruction, or the warning why there is none.
/// </summary>
public class PatientQrPageModel
{
    public bool IsDemoMode { get; set; }

    public PatientContract? Contract { get; set; }

    public ImageSource? ImageSource { get; set; }

    public bool ImageAvailable { get; set; }

    public string? WarningMessage { get; set; }

    public string? QrInstructionMessage { get; set; }
}
