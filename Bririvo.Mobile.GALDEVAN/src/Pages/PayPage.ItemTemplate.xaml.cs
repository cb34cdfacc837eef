/*
 * Builds the row template for each payment item: a left column with the item's title and an
 * optional comment, and a right, end-aligned column with its amount and a small
 * quantity-times-price line. All sizes, colors and converters are looked up by key through
 * GetResource, and the double casts cannot unbox a null lookup.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>Страница оплаты</summary>
public partial class PayPage : AppPayPageBase, IQueryAttributable
{
	/// <summary>Шаблон строки элемента оплаты</summary>
	private DataTemplate CreateItemTemplate() => new(() =>
	{
		// Star widths split the row three to one: with 400 units left after spacing, the text gets
		// 300 and the sum column 100.
		var grid = new Grid
		{
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(75, GridUnitType.Star)),
				new ColumnDefinition(new GridLength(25, GridUnitType.Star)),
			},
			ColumnSpacing = (double)GetResource("Spacing_XS")!,
		};

		var description = new VerticalStackLayout();

		var title = new Label { FontSize = (double)GetResource("Font_S")! };
		title.SetBinding(Label.TextProperty, "Title");
		description.Children.Add(title);

		var comment = new Label { FontSize = (double)GetResource("Font_S")! };
		comment.SetBinding(Label.TextProperty, "Comment");
		comment.SetValue(Label.TextColorProperty, GetResource("Muted"));
		// The comment's visibility follows the Comment value through IsNotNullConverter, rather
		// than its text.
		comment.SetBinding(VisualElement.IsVisibleProperty,
			new Binding("Comment", converter: (IValueConverter?)GetResource("IsNotNullConverter")));
		description.Children.Add(comment);

		grid.Children.Add(description);

		var sum = new VerticalStackLayout { HorizontalOptions = LayoutOptions.End };
		// The description stays in the default column 0.
		Grid.SetColumn(sum, 1);

		var amount = new Label { FontSize = (double)GetResource("Font_S")! };
		amount.SetBinding(Label.TextProperty,
			new Binding("Amount", converter: (IValueConverter?)GetResource("AmountConverter")));
		sum.Children.Add(amount);

		var calculation = new HorizontalStackLayout();
		// Binding visibility on the container hides all three labels of the calculation line
		// together.
		calculation.SetBinding(VisualElement.IsVisibleProperty,
			new Binding("Quantity", converter: (IValueConverter?)GetResource("PayPageQuantityVisibleConverter")));

		var quantity = new Label { FontSize = (double)GetResource("Font_XXS")! };
		quantity.SetBinding(Label.TextProperty, "Quantity");
		quantity.SetValue(Label.TextColorProperty, GetResource("Muted"));
		calculation.Children.Add(quantity);

		var multiply = new Label { Text = " * ", FontSize = (double)GetResource("Font_XXS")! };
		multiply.SetValue(Label.TextColorProperty, GetResource("Muted"));
		calculation.Children.Add(multiply);

		var price = new Label { FontSize = (double)GetResource("Font_XXS")! };
		// Price goes through the same AmountConverter as Amount, so both are formatted alike.
		price.SetBinding(Label.TextProperty,
			new Binding("Price", converter: (IValueConverter?)GetResource("AmountConverter")));
		price.SetValue(Label.TextColorProperty, GetResource("Muted"));
		calculation.Children.Add(price);

		sum.Children.Add(calculation);
		grid.Children.Add(sum);

		return grid;
	});
}
