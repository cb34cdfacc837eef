/*
 * Code-behind for a collection view whose layout is loaded from its paired XAML markup.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class PriceList : AppCollectionView
{
    public PriceList()
    {
        InitializeComponent();
    }
}
