/*
 * Builds the page's XAML-compiled layout whenever an instance is constructed.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PayPage : AppPayPageBase, IQueryAttributable
{
	public PayPage()
	{
		InitializeComponent();
	}
}
