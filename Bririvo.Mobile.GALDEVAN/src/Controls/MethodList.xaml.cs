/*
 * Loads the method list's XAML; selection reset comes from AppCollectionView.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class MethodList : AppCollectionView
{
    public MethodList()
    {
        InitializeComponent();
    }
}
