/*
 * Loads the disease list's XAML; selection reset comes from AppCollectionView.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class DiseaseList : AppCollectionView
{
    public DiseaseList()
    {
        InitializeComponent();
    }
}
