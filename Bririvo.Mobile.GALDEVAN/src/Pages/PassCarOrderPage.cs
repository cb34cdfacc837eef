/*
 * Builds a car-pass ordering page entirely in code, with no markup. A phone-entry form shows while
 * Data.Phone is null; otherwise the page shows the order form (date, car model, plate number) and
 * the list of the phone's existing passes. Buttons are enabled through AllTrueConverter, which
 * combines the validators' IsValid and the agreements' IsChecked. Each pass card comes from
 * CreateCarPassView through a DataTemplate. Its commands and car text are bound to the page with
 * source: this, because the card's own binding context is the pass item. GetResource supplies
 * every style, size and colour.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

using CommunityToolkit.Maui.Behaviors;

using Microsoft.Maui;
using Microsoft.Maui.Controls;

using Bririvo.Common.Mobile.Controls;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PassCarOrderPage : AppDetailsPage
{
	/// <summary>
	/// Set to this in InitializeComponent. Like every field below, it is assigned there, as the
	/// MemberNotNull attribute declares.
	/// </summary>
	private PassCarOrderPage page;
	private ConfirmEntry changePhoneEntry;
	/// <summary>
	/// Its IsValid is one of the three inputs that enable the create button, together with
	/// numberValidator and carPassAgreement.
	/// </summary>
	private TextValidationBehavior modelValidator;
	private TextValidationBehavior numberValidator;
	private CheckAgreement carPassAgreement;
	private ConfirmEntry phoneEntry;
	private CheckAgreement personalDataAgreement;

	/// <summary>
	/// Builds the whole page in code. The order block and the phone-confirmation block bind to
	/// Data.Phone with opposite converters, so exactly one of them shows at a time.
	/// </summary>
	[MemberNotNull(nameof(page), nameof(changePhoneEntry), nameof(modelValidator), nameof(numberValidator),
		nameof(carPassAgreement), nameof(phoneEntry), nameof(personalDataAgreement))]
	private void InitializeComponent()
	{
		page = this;
		Title = "Пропуск на автомобиль";

		var rootLayout = new VerticalStackLayout();

		var orderLayout = new VerticalStackLayout();
		orderLayout.SetBinding(VisualElement.IsVisibleProperty,
			new Binding("Data.Phone", converter: GetResource<IValueConverter>("IsNotNullConverter")));

		var phoneInfoLayout = new VerticalStackLayout
		{
			Spacing = GetResource<double>("Spacing_M")
		};

		var phoneGrid = new Grid
		{
			ColumnDefinitions = new ColumnDefinitionCollection(
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Star)),
			ColumnSpacing = GetResource<double>("Spacing_L")
		};

		var currentPhoneLayout = new VerticalStackLayout();

		var phoneCaptionLabel = new Label
		{
			Text = "Информация для номера:",
			FontSize = GetResource<double>("Font_XS"),
			TextColor = GetResource<Color>("Muted")
		};
		currentPhoneLayout.Children.Add(phoneCaptionLabel);

		var phoneLabel = new Label
		{
			FontFamily = GetResource<string>("FontFamilyBold")
		};
		phoneLabel.SetBinding(Label.TextProperty, "Data.Phone");
		currentPhoneLayout.Children.Add(phoneLabel);

		phoneGrid.Children.Add(currentPhoneLayout);

		var changePhoneGrid = new Grid
		{
			ColumnDefinitions = new ColumnDefinitionCollection(
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Auto)),
			ColumnSpacing = GetResource<double>("Spacing_S")
		};
		Grid.SetColumn(changePhoneGrid, 1);

		changePhoneEntry = new ConfirmEntry
		{
			StyleId = "changePhone",
			Type = ConfirmEntryType.Phone,
			Placeholder = "Сменить номер"
		};
		changePhoneGrid.Children.Add(changePhoneEntry);

		var changePhoneButton = new AppIconButton
		{
			Style = GetResource<Style>("AppIconButton_L"),
			Glyph = "\uF362",
			VerticalOptions = LayoutOptions.Center
		};
		Grid.SetColumn(changePhoneButton, 1);
		changePhoneButton.SetBinding(ImageButton.CommandProperty, "ChangePhoneCommand");
		changePhoneButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsValid", source: changePhoneEntry));
		changePhoneGrid.Children.Add(changePhoneButton);

		phoneGrid.Children.Add(changePhoneGrid);
		phoneInfoLayout.Children.Add(phoneGrid);

		var changePhoneErrorLabel = new Label
		{
			Style = GetResource<Style>("ValidationErrorLabel")
		};
		changePhoneErrorLabel.SetBinding(Label.TextProperty, "PhoneErrorMessage");
		phoneInfoLayout.Children.Add(changePhoneErrorLabel);

		orderLayout.Children.Add(new ContentBlock
		{
			Content = phoneInfoLayout
		});

		var passFormLayout = new VerticalStackLayout
		{
			Spacing = GetResource<double>("Spacing_M")
		};

		var dateLayout = new VerticalStackLayout();

		var dateCaptionLabel = new Label
		{
			Text = "Выберите дату визита:",
			FontSize = GetResource<double>("Font_S"),
			TextColor = GetResource<Color>("Muted"),
			HorizontalTextAlignment = TextAlignment.Center
		};
		dateLayout.Children.Add(dateCaptionLabel);

		var datePicker = new DatePicker
		{
			StyleId = "date",
			FontSize = GetResource<double>("Font_L"),
			HorizontalOptions = LayoutOptions.Center,
			Format = "dd MMMM yyyy, dddd",
			Margin = new Thickness(0, -5, 0, 0)
		};
		datePicker.SetBinding(DatePicker.MinimumDateProperty, "Data.MinDate");
		datePicker.SetBinding(DatePicker.MaximumDateProperty, "Data.MaxDate");
		datePicker.SetBinding(DatePicker.DateProperty, "SelectedDate");
		dateLayout.Children.Add(datePicker);

		passFormLayout.Children.Add(dateLayout);

		var carGrid = new Grid
		{
			ColumnDefinitions = new ColumnDefinitionCollection(
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Star)),
			ColumnSpacing = GetResource<double>("Spacing_S")
		};

		var carModelEntry = new Entry
		{
			StyleId = "carModel",
			Placeholder = "Марка автомобиля"
		};
		carModelEntry.SetBinding(Entry.TextProperty, "CarModelText");

		modelValidator = new TextValidationBehavior
		{
			Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged
		};
		modelValidator.SetBinding(TextValidationBehavior.RegexPatternProperty, "CarModelRegex");
		carModelEntry.Behaviors.Add(modelValidator);
		carGrid.Children.Add(carModelEntry);

		var carNumberEntry = new Entry
		{
			StyleId = "carNumber",
			Placeholder = "Госномер",
			Keyboard = Keyboard.Default
		};
		Grid.SetColumn(carNumberEntry, 1);
		carNumberEntry.SetBinding(Entry.TextProperty, "CarNumberText");

		numberValidator = new TextValidationBehavior
		{
			Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged
		};
		numberValidator.SetBinding(TextValidationBehavior.RegexPatternProperty, "CarNumberRegex");
		carNumberEntry.Behaviors.Add(numberValidator);
		carGrid.Children.Add(carNumberEntry);

		passFormLayout.Children.Add(carGrid);

		carPassAgreement = new CheckAgreement
		{
			Type = CheckAgreementType.CarPass
		};
		passFormLayout.Children.Add(carPassAgreement);

		var createButton = new AppTextIconButton
		{
			Text = "Оформить пропуск",
			IconGlyph = "\uF1B9"
		};
		createButton.Clicked += CreateButton_Clicked;
		createButton.SetBinding(VisualElement.IsEnabledProperty, new MultiBinding
		{
			Converter = GetResource<IMultiValueConverter>("AllTrueConverter"),
			Bindings =
			{
				new Binding("IsValid", source: modelValidator),
				new Binding("IsValid", source: numberValidator),
				new Binding("IsChecked", source: carPassAgreement)
			}
		});
		passFormLayout.Children.Add(createButton);

		orderLayout.Children.Add(new ContentBlock
		{
			Content = passFormLayout
		});

		var carPassesBlock = new VerticalStackLayout();
		carPassesBlock.SetBinding(VisualElement.IsVisibleProperty,
			new Binding("Data.CarPasses", converter: GetResource<IValueConverter>("IsListNotNullOrEmptyConverter")));

		var carPassesTitleLabel = new Label
		{
			Text = "Ваши пропуска",
			Style = GetResource<Style>("ListGroupTitleLabel"),
			HorizontalTextAlignment = TextAlignment.Center,
			Margin = GetResource<Thickness>("Thickness_M")
		};
		carPassesBlock.Children.Add(carPassesTitleLabel);

		var carPassesLayout = new VerticalStackLayout();
		carPassesLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Data.CarPasses");
		BindableLayout.SetItemTemplate(carPassesLayout, new DataTemplate(CreateCarPassView));
		carPassesBlock.Children.Add(carPassesLayout);

		orderLayout.Children.Add(carPassesBlock);
		rootLayout.Children.Add(orderLayout);

		var confirmPhoneBlock = new ContentBlock();
		confirmPhoneBlock.SetBinding(VisualElement.IsVisibleProperty,
			new Binding("Data.Phone", converter: GetResource<IValueConverter>("IsNullConverter")));

		var confirmPhoneLayout = new VerticalStackLayout
		{
			Spacing = GetResource<double>("Spacing_M")
		};

		confirmPhoneLayout.Children.Add(new Label
		{
			Text = "Введите номер телефона, который Вы указывали при записи на приём или исследования"
		});

		phoneEntry = new ConfirmEntry
		{
			StyleId = "phone",
			Type = ConfirmEntryType.Phone,
			Placeholder = "Номер телефона"
		};
		confirmPhoneLayout.Children.Add(phoneEntry);

		personalDataAgreement = new CheckAgreement
		{
			Type = CheckAgreementType.PersonalData
		};
		confirmPhoneLayout.Children.Add(personalDataAgreement);

		var continueButton = new AppTextIconButton
		{
			Text = "Продолжить"
		};
		continueButton.SetBinding(Button.CommandProperty, "ConfirmPhoneCommand");
		continueButton.SetBinding(VisualElement.IsEnabledProperty, new MultiBinding
		{
			Converter = GetResource<IMultiValueConverter>("AllTrueConverter"),
			Bindings =
			{
				new Binding("IsValid", source: phoneEntry),
				new Binding("IsChecked", source: personalDataAgreement)
			}
		});
		confirmPhoneLayout.Children.Add(continueButton);

		var confirmPhoneErrorLabel = new Label
		{
			Style = GetResource<Style>("ValidationErrorLabel")
		};
		confirmPhoneErrorLabel.SetBinding(Label.TextProperty, "PhoneErrorMessage");
		confirmPhoneLayout.Children.Add(confirmPhoneErrorLabel);

		confirmPhoneBlock.Content = confirmPhoneLayout;
		rootLayout.Children.Add(confirmPhoneBlock);

		rootLayout.Children.Add(new BoxView
		{
			HeightRequest = GetResource<double>("Spacing_M")
		});

		Content = rootLayout;
	}

	/// <summary>
	/// One of the phone's passes (the markup of PassCarOrderPage.xaml): date, car, the edit and receipt buttons,
	/// the panel to change the car, the state and the pay button.
	/// </summary>
	private object CreateCarPassView()
	{
		var layout = new VerticalStackLayout { Spacing = GetResource<double>("Spacing_S") };

		// Three columns: a fixed 20-unit icon column, a stretching text column and an auto-sized
		// button column. Two rows hold the date line and the car line.
		var grid = new Grid
		{
			ColumnDefinitions = new ColumnDefinitionCollection(
				new ColumnDefinition(new GridLength(20)), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
			RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto)),
			ColumnSpacing = GetResource<double>("Spacing_S")
		};
		grid.Add(new Label { Text = GetResource<string>("CalendarDaysIconGlyph"), Style = GetResource<Style>("IconLabel"), VerticalOptions = LayoutOptions.Center });
		var dateLabel = new Label { VerticalOptions = LayoutOptions.Center };
		dateLabel.SetBinding(Label.TextProperty, new Binding("Date", stringFormat: "{0:dd MMMM yyyy}"));
		grid.Add(dateLabel, 1, 0);
		grid.Add(new Label { Text = GetResource<string>("CarIconGlyph"), Style = GetResource<Style>("IconLabel"), VerticalOptions = LayoutOptions.Center }, 0, 1);
		var carModelSpan = new Span { FontFamily = GetResource<string>("FontFamilyBold") };
		carModelSpan.SetBinding(Span.TextProperty, "CarModel");
		var carNumberSpan = new Span { FontFamily = GetResource<string>("FontFamilyBold") };
		carNumberSpan.SetBinding(Span.TextProperty, "CarNumber");
		// The model and number spans are joined by one space into a single label, so tail
		// truncation shortens the pair as a whole.
		grid.Add(new Label
		{
			LineBreakMode = LineBreakMode.TailTruncation,
			VerticalOptions = LayoutOptions.Center,
			FormattedText = new FormattedString { Spans = { carModelSpan, new Span { Text = " " }, carNumberSpan } }
		}, 1, 1);

		// Starts hidden. The same instance is the edit button's CommandParameter, so the page's
		// ToggleEditCommand receives this card's own edit panel.
		var edit = new Border { IsVisible = false, Style = GetResource<Style>("ContextEditBorder") };

		var buttons = new HorizontalStackLayout { Spacing = GetResource<double>("Spacing_M") };
		var editButton = new AppIconButton { Style = GetResource<Style>("AppIconButton_L"), Glyph = "\uF044", Color = GetResource<Color>("Link"), CommandParameter = edit };
		// source: this resolves the command on the page object. Without it, the path would be
		// looked up on the pass item. IsEditAllowed on the next line is read from the item.
		editButton.SetBinding(ImageButton.CommandProperty, new Binding("ToggleEditCommand", source: this));
		editButton.SetBinding(VisualElement.IsVisibleProperty, "IsEditAllowed");
		buttons.Children.Add(editButton);
		var receiptButton = new AppIconButton { Style = GetResource<Style>("AppIconButton_L"), Glyph = "\uF543", Color = GetResource<Color>("Link") };
		receiptButton.SetBinding(ImageButton.CommandProperty, new Binding("ReceiptCommand", source: this));
		// "." passes the whole pass item, so the receipt command knows which pass was tapped.
		receiptButton.SetBinding(ImageButton.CommandParameterProperty, ".");
		receiptButton.SetBinding(VisualElement.IsVisibleProperty, "IsPaid");
		buttons.Children.Add(receiptButton);
		grid.Add(buttons, 2, 0);
		layout.Children.Add(grid);

		var editLayout = new VerticalStackLayout { Padding = GetResource<Thickness>("Thickness_M_S") };
		editLayout.Children.Add(new Label { Text = "Приеду на другом автомобиле:", FontSize = GetResource<double>("Font_S"), TextColor = GetResource<Color>("Muted") });
		var editGrid = new Grid
		{
			ColumnDefinitions = new ColumnDefinitionCollection(
				new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
			ColumnSpacing = GetResource<double>("Spacing_S")
		};
		var editModelEntry = new Entry { Placeholder = "Марка", VerticalOptions = LayoutOptions.Center };
		// Bound to the page's CarModelText, the same property as the main form's model entry. All
		// cards and the order form therefore share one pair of car text values.
		editModelEntry.SetBinding(Entry.TextProperty, new Binding("CarModelText", source: this));
		// Singleline lets "." in the pattern match newlines. This is the only setting that differs
		// from the main form's validators.
		var editModelValidator = new TextValidationBehavior { Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged, RegexOptions = RegexOptions.Singleline };
		editModelValidator.SetBinding(TextValidationBehavior.RegexPatternProperty, new Binding("CarModelRegex", source: this));
		editModelEntry.Behaviors.Add(editModelValidator);
		editGrid.Add(editModelEntry);
		var editNumberEntry = new Entry { Placeholder = "Госномер", Keyboard = Keyboard.Default, VerticalOptions = LayoutOptions.Center };
		editNumberEntry.SetBinding(Entry.TextProperty, new Binding("CarNumberText", source: this));
		var editNumberValidator = new TextValidationBehavior { Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged, RegexOptions = RegexOptions.Singleline };
		editNumberValidator.SetBinding(TextValidationBehavior.RegexPatternProperty, new Binding("CarNumberRegex", source: this));
		editNumberEntry.Behaviors.Add(editNumberValidator);
		editGrid.Add(editNumberEntry, 1);
		var saveButton = new AppIconButton { Style = GetResource<Style>("AppIconButton_L"), Glyph = "\uF00C", VerticalOptions = LayoutOptions.Center };
		// Save is handled by the Clicked event rather than a command. The bound CommandParameter
		// still carries this card's pass item for the handler to read.
		saveButton.Clicked += EditButton_Clicked;
		saveButton.SetBinding(ImageButton.CommandParameterProperty, ".");
		// Enabled only while both edit validators accept their text.
		saveButton.SetBinding(VisualElement.IsEnabledProperty, new MultiBinding
		{
			Converter = GetResource<IMultiValueConverter>("AllTrueConverter"),
			Bindings = { new Binding("IsValid", source: editModelValidator), new Binding("IsValid", source: editNumberValidator) }
		});
		editGrid.Add(saveButton, 2);
		editLayout.Children.Add(editGrid);
		edit.Content = editLayout;
		layout.Children.Add(edit);

		var stateLabel = new Label { FontSize = GetResource<double>("Font_S"), TextColor = GetResource<Color>("Muted") };
		stateLabel.SetBinding(Label.TextProperty, "StateDescription");
		layout.Children.Add(stateLabel);

		var payButton = new AppTextIconButton { Text = "Оплатить", IconGlyph = "\uF570" };
		payButton.SetBinding(Button.CommandProperty, new Binding("PayCommand", source: this));
		payButton.SetBinding(Button.CommandParameterProperty, ".");
		// Visible only when IsPaid is false and PayToken is set. For example, an unpaid pass with
		// a null PayToken shows no pay button.
		payButton.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
		{
			Converter = GetResource<IMultiValueConverter>("AllTrueConverter"),
			Bindings =
			{
				new Binding("IsPaid", converter: GetResource<IValueConverter>("InvertedBoolConverter")),
				new Binding("PayToken", converter: GetResource<IValueConverter>("IsNotNullConverter"))
			}
		});
		layout.Children.Add(payButton);

		// Wrapped in a ContentBlock like the page's other sections.
		return new ContentBlock { Content = layout };
	}

	/// <summary>
	/// Page resources take precedence over application resources; a key missing from both throws.
	/// </summary>
	private T GetResource<T>(string key)
	{
		// Page-level entries win. A value of the wrong type throws at the cast, and an OnPlatform
		// value found here is not unwrapped.
		if (Resources.TryGetValue(key, out var value))
			return (T)value;

		// Assumes an application is running. Reaching this line means the key was not in the
		// page's resources.
		value = Application.Current!.Resources[key];
		// A per-platform resource such as a spacing is turned into the current platform's double,
		// then boxed to T. For any T other than double, that cast fails.
		return value is OnPlatform<double> onPlatform ? (T)(object)(double)onPlatform : (T)value;
	}
}
