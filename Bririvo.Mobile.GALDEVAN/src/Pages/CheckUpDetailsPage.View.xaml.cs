/*
 * Builds the check-up booking page in code instead of markup. A state container bound to
 * CurrentState switches between two views: the booking form and the result screen. On the form, a
 * calendar picks a date, each doctor card lists that date's slot buttons, and picking a slot
 * reveals a block with patient details or a guest form, the agreements and the send button.
 * InitializeComponent fills the fields below, so they hold null until it has run.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Layouts;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Bririvo.Common.Mobile.Controls;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

using Syncfusion.Maui.Calendar;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class CheckUpDetailsPage : AppDetailsPage
{
    /// <summary>
    /// Holds the page itself so that bindings inside item templates, whose BindingContext is an
    /// item rather than the page, can still reach the page's properties and commands.
    /// </summary>
    private CheckUpDetailsPage page;
    private SfCalendar calendar;
    private ContentView formsScroll;
    private VerticalStackLayout patientForm;
    private ConfirmEntry phoneEntry;
    private TextValidationBehavior lastNameValidator;
    private TextValidationBehavior firstNameValidator;
    private CheckAgreement personalDataAgreement;
    private CheckAgreement appointmentMemoAgreement;
    private CheckAgreement noCovidAgreement;

    /// <summary>
    /// A value stored as OnPlatform&lt;double&gt;, such as a spacing, is unwrapped to the current
    /// platform's double when T is double. Any other value is cast directly, so asking for the
    /// wrong type throws InvalidCastException.
    /// </summary>
    private static T Resource<T>(string key) => Application.Current.Resources[key] is OnPlatform<double> onPlatform && typeof(T) == typeof(double)
        ? (T)(object)(double)onPlatform
        : (T)Application.Current.Resources[key];

    /// <summary>
    /// The send button is enabled only when all of these hold: a patient contract exists, or the
    /// last-name, first-name and phone checks pass together with the personal-data agreement; the
    /// appointment memo is checked; and Data is not null. The guest form follows the inverse of the
    /// patient block's visibility.
    /// </summary>
    private void InitializeComponent()
    {
        page = this;
        Title = "Запись на Check-Up";

        var root = new VerticalStackLayout();
        root.SetBinding(StateContainer.CurrentStateProperty, new Binding("CurrentState"));

        #region [ - Форма записи

        var defaultState = new VerticalStackLayout
        {
            Spacing = Resource<double>("Spacing_S")
        };
        defaultState.SetValue(StateView.StateKeyProperty, STATE_DEFAULT);

        defaultState.Children.Add(new Label
        {
            Text = "Выберите удобную для Вас дату и специалиста для проведения первичной консультации и исследований.",
            FontSize = Resource<double>("Font_S"),
            Margin = Resource<Thickness>("Thickness_M_0"),
            HorizontalTextAlignment = TextAlignment.Center
        });

        var warningAlert = new Alert();
        warningAlert.SetBinding(Alert.MessageProperty, new Binding("WarningMessage"));
        warningAlert.SetValue(Alert.IconGlyphProperty, Resource<object>("CircleExclamationIconGlyph"));
        warningAlert.BackgroundColor = Resource<Color>("Warning");
        defaultState.Children.Add(warningAlert);

        calendar = new SfCalendar { StyleId = "calendar" };
        calendar.SetBinding(SfCalendar.SelectedDateProperty, new Binding("SelectedDate", BindingMode.TwoWay));
        calendar.Margin = Resource<Thickness>("Thickness_M_0");
        calendar.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("Data", converter: Resource<IValueConverter>("IsNotNullConverter")));
        defaultState.Children.Add(calendar);

        var employeesLayout = new VerticalStackLayout();
        employeesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("SelectedDateEmployees"));
        BindableLayout.SetItemTemplate(employeesLayout, new DataTemplate(LoadEmployeeItemTemplate));
        defaultState.Children.Add(employeesLayout);

        formsScroll = new ContentView { HeightRequest = 0 };
        defaultState.Children.Add(formsScroll);

        var scheduleBlock = new ContentBlock();
        scheduleBlock.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("SelectedSchedule", converter: Resource<IValueConverter>("IsNotNullConverter")));

        var scheduleLayout = new VerticalStackLayout
        {
            Spacing = Resource<double>("Spacing_M")
        };

        var visitDateLabel = new Label();
        visitDateLabel.SetBinding(Label.TextProperty,
            new Binding("SelectedSchedule.FromDate", stringFormat: "Дата визита: {0:g}"));
        visitDateLabel.FontFamily = Resource<string>("FontFamilyBold");
        visitDateLabel.HorizontalTextAlignment = TextAlignment.Center;
        scheduleLayout.Children.Add(visitDateLabel);

        #endregion

        #region [ - Пациент

        patientForm = new VerticalStackLayout();
        patientForm.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("PatientContract", converter: Resource<IValueConverter>("IsNotNullConverter")));

        patientForm.Children.Add(new Label
        {
            Text = "Вы будете записаны как пациент:",
            FontSize = Resource<double>("Font_S"),
            TextColor = Resource<Color>("Muted")
        });

        var patientNameLabel = new Label();
        patientNameLabel.SetBinding(Label.TextProperty, new Binding("PatientContract.AnonymizedName"));
        patientNameLabel.FontFamily = Resource<string>("FontFamilyBold");
        patientForm.Children.Add(patientNameLabel);

        var patientCardLabel = new Label();
        patientCardLabel.SetBinding(Label.TextProperty,
            new Binding("PatientContract.Card", stringFormat: "Карта {0}"));
        patientForm.Children.Add(patientCardLabel);

        scheduleLayout.Children.Add(patientForm);

        #endregion

        #region [ - Форма пациента

        var guestForm = new VerticalStackLayout
        {
            Spacing = Resource<double>("Spacing_S")
        };
        guestForm.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("IsVisible", converter: Resource<IValueConverter>("InvertedBoolConverter"), source: patientForm));

        var loginLayout = new VerticalStackLayout
        {
            Spacing = Resource<double>("Spacing_S")
        };

        loginLayout.Children.Add(new Label
        {
            Text = "Если у Вас подключен Личный кабинет пациента, рекомендуем авторизоваться.",
            FontSize = Resource<double>("Font_S"),
            HorizontalTextAlignment = TextAlignment.Center
        });

        var loginButton = new AppTextIconButton
        {
            Text = "Войти в личный кабинет"
        };
        loginButton.SetValue(AppTextIconButton.IconGlyphProperty, "\uF007");
        loginButton.Style = Resource<Style>("AppTextIconButton_Link_S");
        loginButton.SetBinding(Button.CommandProperty, new Binding("NavigateCommand"));
        loginButton.CommandParameter = "Patient";
        loginLayout.Children.Add(loginButton);

        guestForm.Children.Add(loginLayout);

        var lastNameEntry = new Entry { StyleId = "lastName", Placeholder = "Фамилия" };
        lastNameEntry.SetBinding(Entry.TextProperty, new Binding("LastNameText"));
        lastNameValidator = new TextValidationBehavior
        {
            Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged,
            MinimumLength = 1
        };
        lastNameEntry.Behaviors.Add(lastNameValidator);
        guestForm.Children.Add(lastNameEntry);

        var firstNameEntry = new Entry { StyleId = "firstName", Placeholder = "Имя" };
        firstNameEntry.SetBinding(Entry.TextProperty, new Binding("FirstNameText"));
        firstNameValidator = new TextValidationBehavior
        {
            Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged,
            MinimumLength = 1
        };
        firstNameEntry.Behaviors.Add(firstNameValidator);
        guestForm.Children.Add(firstNameEntry);

        var middleNameEntry = new Entry { StyleId = "middleName", Placeholder = "Отчество" };
        middleNameEntry.SetBinding(Entry.TextProperty, new Binding("MiddleNameText"));
        guestForm.Children.Add(middleNameEntry);

        phoneEntry = new ConfirmEntry { StyleId = "phone" };
        phoneEntry.SetValue(ConfirmEntry.TypeProperty, ConfirmEntryType.Phone);
        phoneEntry.SetBinding(Entry.TextProperty, new Binding("PhoneText"));
        phoneEntry.Placeholder = "Телефон (для СМС с кодом)";
        guestForm.Children.Add(phoneEntry);

        scheduleLayout.Children.Add(guestForm);

        #endregion

        #region [ - Согласия

        var personalDataContainer = new ContentView();
        personalDataContainer.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("IsVisible", converter: Resource<IValueConverter>("InvertedBoolConverter"), source: patientForm));
        personalDataAgreement = new CheckAgreement();
        personalDataAgreement.SetValue(CheckAgreement.TypeProperty, CheckAgreementType.PersonalData);
        personalDataContainer.Content = personalDataAgreement;
        scheduleLayout.Children.Add(personalDataContainer);

        appointmentMemoAgreement = new CheckAgreement();
        appointmentMemoAgreement.SetValue(CheckAgreement.TypeProperty, CheckAgreementType.AppointmentMemo);
        scheduleLayout.Children.Add(appointmentMemoAgreement);

        noCovidAgreement = new CheckAgreement();
        noCovidAgreement.SetValue(CheckAgreement.TypeProperty, CheckAgreementType.NoCovid);
        scheduleLayout.Children.Add(noCovidAgreement);

        #endregion

        #region [ - Команды

        var sendButton = new AppTextIconButton();
        sendButton.SetValue(AppTextIconButton.IconGlyphProperty, "\uF00C");
        sendButton.Text = "Отправить заявку";
        sendButton.SetBinding(Button.CommandProperty, new Binding("SendCommand"));

        var guestFormValid = new MultiBinding
        {
            Converter = Resource<IMultiValueConverter>("AllTrueConverter")
        };
        guestFormValid.Bindings.Add(new Binding("IsValid", source: lastNameValidator));
        guestFormValid.Bindings.Add(new Binding("IsValid", source: firstNameValidator));
        guestFormValid.Bindings.Add(new Binding("IsValid", source: phoneEntry));
        guestFormValid.Bindings.Add(new Binding("IsChecked", source: personalDataAgreement));

        var patientReady = new MultiBinding
        {
            Converter = Resource<IMultiValueConverter>("AnyTrueConverter")
        };
        patientReady.Bindings.Add(new Binding("PatientContract",
            converter: Resource<IValueConverter>("IsNotNullConverter"), source: page));
        patientReady.Bindings.Add(guestFormValid);

        var sendEnabled = new MultiBinding
        {
            Converter = Resource<IMultiValueConverter>("AllTrueConverter")
        };
        sendEnabled.Bindings.Add(patientReady);
        sendEnabled.Bindings.Add(new Binding("IsChecked", source: appointmentMemoAgreement));
        sendEnabled.Bindings.Add(new Binding("Data",
            converter: Resource<IValueConverter>("IsNotNullConverter"), source: page));

        sendButton.SetBinding(VisualElement.IsEnabledProperty, sendEnabled);
        scheduleLayout.Children.Add(sendButton);

        var callCenterButton = new AppTextIconButton
        {
            Text = "Записаться через колл-центр"
        };
        callCenterButton.Style = Resource<Style>("AppTextIconButton_Link");
        callCenterButton.SetBinding(Button.CommandProperty, new Binding("NavigateCommand"));
        callCenterButton.CommandParameter = "Contacts";
        scheduleLayout.Children.Add(callCenterButton);

        scheduleBlock.Content = scheduleLayout;
        defaultState.Children.Add(scheduleBlock);

        StateContainer.GetStateViews(root).Add(defaultState);

        #endregion

        #region [ - Результат

        var resultState = new ContentView();
        resultState.SetValue(StateView.StateKeyProperty, STATE_RESULT);

        var resultContent = new ContentView
        {
            Padding = Resource<Thickness>("Thickness_M")
        };
        resultContent.SetBinding(VisualElement.HeightRequestProperty, new Binding("Height"));

        var resultLayout = new VerticalStackLayout
        {
            Spacing = Resource<double>("Spacing_M"),
            VerticalOptions = LayoutOptions.Center
        };

        resultLayout.Children.Add(new Label
        {
            Text = Resource<string>("CalendarCheckIconGlyph"),
            Style = Resource<Style>("IconLabel"),
            TextColor = Resource<Color>("Success"),
            FontSize = 64,
            HorizontalTextAlignment = TextAlignment.Center
        });

        var resultMessageLabel = new Label();
        resultMessageLabel.SetBinding(Label.TextProperty, new Binding("ResultMessage"));
        resultMessageLabel.HorizontalTextAlignment = TextAlignment.Center;
        resultLayout.Children.Add(resultMessageLabel);

        var backButton = new AppTextIconButton
        {
            Text = "Вернуться"
        };
        backButton.SetValue(AppTextIconButton.IconGlyphProperty, "\uF060");
        backButton.Style = Resource<Style>("AppTextIconButton_Link_S");
        backButton.SetBinding(Button.CommandProperty, new Binding("RefreshCommand"));
        backButton.HorizontalOptions = LayoutOptions.Center;
        resultLayout.Children.Add(backButton);

        resultContent.Content = resultLayout;
        resultState.Content = resultContent;

        StateContainer.GetStateViews(root).Add(resultState);

        #endregion

        Content = root;
    }

    /// <summary>
    /// A doctor of the check-up (the markup of CheckUpDetailsPage.xaml): photo, name and position, and the free
    /// slots of the chosen date, each picking itself through SelectScheduleCommand.
    /// </summary>
    private object LoadEmployeeItemTemplate()
    {
        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(new GridLength(5)), new ColumnDefinition(GridLength.Star))
        };
        // The 5-unit first column holds this box, which draws a brand-coloured stripe down the
        // card's left edge.
        grid.Add(new BoxView { Color = Resource<Color>("Brand") });

        var layout = new VerticalStackLayout
        {
            Spacing = Resource<double>("Spacing_S"),
            Padding = Resource<Thickness>("Thickness_M")
        };

        var imageSize = Resource<double>("ImageList_M");
        var header = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(new GridLength(imageSize)), new ColumnDefinition(GridLength.Star)),
            ColumnSpacing = Resource<double>("Spacing_M")
        };
        var image = new Image { WidthRequest = imageSize, HeightRequest = imageSize, Aspect = Aspect.AspectFill };
        image.SetBinding(Image.SourceProperty, new Binding("Employee.ImageUrl", converter: Resource<IValueConverter>("ListItemHeaderControlTemplate_ImageSourceConverter")));
        header.Add(new ContentView
        {
            WidthRequest = imageSize,
            HeightRequest = imageSize,
            VerticalOptions = LayoutOptions.Start,
            Content = new Frame { CornerRadius = 25, Content = image }
        });
        var names = new VerticalStackLayout { Spacing = 0, VerticalOptions = LayoutOptions.Center };
        var nameLabel = new Label { FontFamily = Resource<string>("FontFamilyBold") };
        nameLabel.SetBinding(Label.TextProperty, "Employee.FullName");
        names.Children.Add(nameLabel);
        var positionLabel = new Label { FontSize = Resource<double>("Font_S"), TextColor = Resource<Color>("Muted") };
        positionLabel.SetBinding(Label.TextProperty, "Employee.Position");
        names.Children.Add(positionLabel);
        header.Add(names, 1);
        layout.Children.Add(header);

        // Slot buttons wrap onto new rows as space runs out. When the date has no slots, the
        // empty-view label is shown instead.
        var schedules = new FlexLayout { AlignItems = Microsoft.Maui.Layouts.FlexAlignItems.End, Wrap = Microsoft.Maui.Layouts.FlexWrap.Wrap };
        schedules.SetBinding(BindableLayout.ItemsSourceProperty, "SelectedDateSchedules");
        BindableLayout.SetItemTemplate(schedules, new DataTemplate(() =>
        {
            var button = new Button { Style = Resource<Style>("PrimaryOutlineButton"), HeightRequest = 30, Padding = 0 };
            button.SetBinding(Button.TextProperty, new Binding("FromDate", stringFormat: "{0:HH:mm}"));
            // The source is the page, because each button's own context is a schedule item.
            button.SetBinding(Button.CommandProperty, new Binding("SelectScheduleCommand", source: page));
            // "." passes the whole schedule item to SelectScheduleCommand.
            button.SetBinding(Button.CommandParameterProperty, ".");
            return button;
        }));
        BindableLayout.SetEmptyView(schedules, new Label
        {
            Text = "Расписание на выбранную дату отсутствует",
            FontSize = Resource<double>("Font_S"),
            TextColor = Resource<Color>("Muted")
        });
        layout.Children.Add(schedules);

        grid.Add(layout, 1);

        return new ContentBlock { ContentPadding = 0, Content = grid };
    }
}
