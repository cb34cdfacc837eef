/*
 * Runs the inline car edit panel: checks the model and number entries, passes both to the view
 * model's edit command, then hides the panel, while the hover handlers restyle the edit button.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Bririvo.Common.Mobile.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Mobile.GALDEVAN.Tools;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PassCarOrderPage : AppDetailsPage
{
	#region Public and private methods

	private void EditButton_Clicked(object? sender, EventArgs e)
	{
		var carModelText = editModelEntry.Text;
		var carNumberText = editNumberEntry.Text;

		// Only the first failing validator reports an error, and the command runs only if both
		// pass.
		if (!editModelValidator.IsValid)
			OnErrorOccurred($"Неверный формат модели автомобиля");
		else if (!editNumberValidator.IsValid)
			OnErrorOccurred($"Неверный формат гос. номера автомобиля");
		else if(VM.EditNumberCommand.CanExecute(null))
			VM.EditNumberCommand.Execute(carModelText + " " + carNumberText);

		// The panel closes on every path, including after a validation error.
		EditCancelButton_Clicked(null, e);
	}

	/// <summary>
	/// Styles the hovered Border together with the grid that holds editButton.
	/// </summary>
	private void EditButtonGrid_PointerEntered(object sender, PointerEventArgs e) => StateHoverControlHelper.
		DefaultHover((Border)sender, (Grid)editButton.Parent);

	private void EditCancelButton_Clicked(object? sender, EventArgs e) => edit.IsVisible = false;

	private void EditButtonGrid_PointerExited(object sender, PointerEventArgs e) => StateHoverControlHelper.
		DefaultUnhover((Border)sender, (Grid)editButton.Parent);

	#endregion
}
