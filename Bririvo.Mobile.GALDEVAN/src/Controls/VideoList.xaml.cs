/*
 * Code-behind for a collection view whose content is declared in its paired XAML markup.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class VideoList : AppCollectionView
{
    public VideoList()
    {
        InitializeComponent();
    }
}
