using Microsoft.Maui.Controls;

using Bririvo.Common.Mobile.Converters;
using Bririvo.Mobile.GALDEVAN.Styles;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class DepartmentList : AppCollectionView
{
	public DepartmentList()
	{
		// Applies the XAML layout: one column by default, two on tablets.
		InitializeComponent();
	}
}
