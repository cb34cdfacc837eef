/*
 * Collection view control that builds its content from its paired XAML markup.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class PatientPaymentList : AppCollectionView
{
	public PatientPaymentList()
	{
		InitializeComponent();
	}
}
