/*
 * Code-behind that builds this list control from its paired XAML markup.
 */
using Microsoft.Maui.Controls;
namespace Bririvo.Mobile.GALDEVAN.Controls;
public partial class EquipmentList : AppCollectionView
{
  public EquipmentList()
	{
		InitializeComponent();
	}
}
