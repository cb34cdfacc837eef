/*
 * A second collection view control that likewise builds its layout from paired XAML markup when
 * constructed.
 */
using Microsoft.Maui.Controls;

using Bririvo.Common.Mobile.Converters;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class DepartmentSectionList : AppCollectionView
{
	public DepartmentSectionList()
	{
		InitializeComponent();
	}
}
