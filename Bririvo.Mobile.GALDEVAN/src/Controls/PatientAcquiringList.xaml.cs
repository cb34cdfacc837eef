/*
 * Creates an AppCollectionView-derived control whose content is loaded from its paired XAML
 * markup.
 */
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class PatientAcquiringList : AppCollectionView
{
    public PatientAcquiringList()
    {
        InitializeComponent();
    }
}
