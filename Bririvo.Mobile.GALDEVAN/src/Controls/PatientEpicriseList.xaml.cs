/*
 * A collection view control whose constructor builds its layout from the paired XAML markup.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class PatientEpicriseList : AppCollectionView
{
	public PatientEpicriseList()
	{
		InitializeComponent();
	}
}
