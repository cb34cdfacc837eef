/*
 * A collection view subclass that adds no logic of its own beyond loading its XAML-defined layout
 * when constructed.
 */
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Controls;

/// <summary>
/// Список пациентов.
/// </summary>
public partial class PatientDataList : AppCollectionView
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public PatientDataList()
    {
        // Applies the elements and settings declared in the paired XAML markup to this instance.
        InitializeComponent();
    }
}
