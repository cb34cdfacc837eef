using System.Diagnostics.CodeAnalysis;

using CommunityToolkit.Maui.Behaviors;

using Microsoft.Maui;
using Microsoft.Maui.Controls;

using Bririvo.Common.Mobile.Controls;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PassCarOrderPage : AppDetailsPage
{
	private PassCarOrderPage page;
	private ConfirmEntry changePhoneEntry;
	private TextValidationBehavior modelValidator;
	private TextValidationBehavior numberValidator;
	private CheckAgreement carPassAgreement;
	private ConfirmEntry phoneEntry;
	private CheckAgreement personalDataAgreement;

	public PassCarOrderPage()
	{
		InitializeComponent();
	}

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
	/// Page resources take precedence over application resources; a key missing from both throws.
	/// </summary>
	private T GetResource<T>(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return (T)value;

		return (T)Application.Current!.Resources[key];
	}
}
