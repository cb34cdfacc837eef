/*
 * Collection view control whose constructor builds its layout from the paired XAML markup.
 */
using Microsoft.Maui.Controls;

using Bririvo.Common.Mobile.Converters;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class DepartmentList : AppCollectionView
{
	public DepartmentList()
	{
		InitializeComponent();
	}
}
