/*
 * Code-behind for a list control whose content is defined entirely in its paired XAML markup.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

using static Bririvo.Site.Api.Abstractions.Data.Articles;

using Bririvo.Common.Mobile.Converters;

namespace Bririvo.Mobile.GALDEVAN.Controls
{
	public partial class ArticleList : AppCollectionView
	{
		/// <summary>
		/// InitializeComponent loads that XAML; without this call the control would stay empty.
		/// </summary>
		public ArticleList() => InitializeComponent();
	}
}
