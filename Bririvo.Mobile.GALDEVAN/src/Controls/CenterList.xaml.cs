/*
 * Defines a list control that extends AppCollectionView with XAML-built content.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class CenterList : AppCollectionView
{
    public CenterList()
    {
        InitializeComponent();
    }
}
