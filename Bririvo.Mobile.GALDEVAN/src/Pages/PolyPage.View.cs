/*
 * Builds, in code, the booking page for the visitor's cart. A StateContainer switches between a
 * Default view and a Result view according to CurrentState. Data comes from InitializeAsync
 * through RetrieveDataAsync, and InitCalendar limits the calendar to days that have a free slot.
 * Each change of SelectedDate, from the calendar or from code, asks the model to show that day's
 * slots for each item. Removing an item updates the stored cart first and the shown list second,
 * and the count of the remaining items drives which parts of the form are visible.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Layouts;
using Maui.BindableProperty.Generator.Core;
using Syncfusion.Maui.Calendar;
using Bririvo.Common.Mobile.Controls;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Visitors.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// The booking page of the visitor's cart: what InitializeAsync and OnSubmitCommand use (states, bindables,
/// controls) and its view, built in code like the other forms; the items are those of PolyPage.xaml.
/// </summary>
public partial class PolyPage : AppDetailsPage, IQueryAttributable
{
    /// <summary>
    /// These keys must match the StateKey values given to the two state views in
    /// InitializeComponent.
    /// </summary>
    public const string STATE_DEFAULT = "Default";
    public const string STATE_RESULT = "Result";

    /// <summary>
    /// The generated default equals STATE_DEFAULT, so the form is shown until CurrentState changes.
    /// </summary>
    [AutoBindable(DefaultValue = "\"Default\"", DefaultBindingMode = nameof(BindingMode.TwoWay))]
    private string _currentState;

    /// <summary>
    /// Through the two-way calendar binding, a day picked in the calendar also runs
    /// ShowSelectedDateSchedules.
    /// </summary>
    [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay), OnChanged = nameof(ShowSelectedDateSchedules))]
    private DateTime _selectedDate;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
    private string? _lastNameText;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
    private string? _firstNameText;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
    private string? _middleNameText;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
    private string? _phoneText;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
    private string? _commentText;

    [AutoBindable]
    private string? _warningMessage;

    [AutoBindable]
    private string? _resultMessage;

    [AutoBindable]
    private ICommand _removeItemCommand;

    [AutoBindable]
    private ICommand _addServiceCommand;

    private Visitor _visitor = default!;

    /// <summary>
    /// These controls are created by InitializeComponent; the constructor calls it first, so they
    /// are never read before being assigned.
    /// </summary>
    private SfCalendar calendar = default!;
    private ConfirmEntry phoneEntry = default!;
    private CheckAgreement personalDataAgreement = default!;
    private CheckAgreement appointmentMemoAgreement = default!;
    private CheckAgreement noCovidAgreement = default!;
    private CheckAgreement dmsAgreement = default!;

    public PolyPage()
    {
        InitializeComponent();

        RemoveItemCommand = new Command<PolyPageModelItem>(async item =>
        {
            // The item's type picks which id list of the cart loses the item: employees or
            // diagnostics. The cart is saved before the item is removed from the shown list.
            var cart = (await VisitorService.GetVisitorAsync()).Cart;
            (item.Type == PolyPageModelItemType.Employee ? cart.EmployeeIds : cart.DiagnosticIds).Remove(item.Id);
            await VisitorService.SaveVisitorAsync();

            ((PolyPageModel)Data).Items.Remove(item);
        });

        // A service named by the visitor goes into the request's comment.
        AddServiceCommand = new Command<int>(key =>
        {
            var service = ((PolyPageModel)Data).Services![key];
            // A blank comment is replaced by the service; otherwise the service is appended after
            // trailing spaces are trimmed. For example, "ECG " plus "X-ray" gives "ECG, X-ray".
            CommentText = string.IsNullOrWhiteSpace(CommentText) ? service : $"{CommentText.TrimEnd()}, {service}";
        });
    }

    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        // Loading the page's data goes through InitializeAsync, with the refresh flag passed on.
        return await InitializeAsync(refresh);
    }

    /// <summary>
    /// A "refresh" of true (the cart has changed) loads the cart again the next time the page appears.
    /// </summary>
    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        // Only a boxed boolean true counts; a string "true" leaves the load behaviour unchanged.
        if (query.TryGetValue("refresh", out var refresh) && refresh is true)
        {
            LoadDataBehavior = LoadDataBehaviorName.LoadDataWithRefresh;
        }
    }

    /// <summary>
    /// Does nothing when Data is null or is not a PolyPageModel.
    /// </summary>
    private void ShowSelectedDateSchedules()
    {
        (Data as PolyPageModel)?.ShowItemSchedules(SelectedDate);
    }

    /// <summary>
    /// Only the dates with a free slot can be picked; the first of them is chosen.
    /// </summary>
    private void InitCalendar(PolyPageModel model)
    {
        // Collects the distinct days that have an available slot, in ascending order. For example,
        // two free slots on one day and one on a later day give a list of those two days; busy
        // slots add nothing.
        var dates = model.Items
            .SelectMany(o => o.Schedules)
            .Where(o => o.IsAvailable)
            .Select(o => o.FromDate.Date)
            .Distinct()
            .OrderBy(o => o)
            .ToList();

        // The calendar is changed on the main thread, and the predicate keeps a reference to the
        // list built above.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            calendar.SelectableDayPredicate = date => dates.Contains(date.Date);
            // With no free day, both bounds fall back to today, and the predicate still rejects
            // every day.
            calendar.MinimumDate = dates.FirstOrDefault(DateTime.Now.Date);
            calendar.MaximumDate = dates.LastOrDefault(DateTime.Now.Date);
        });

        if (dates.Any())
        {
            // Setting the first free day triggers ShowSelectedDateSchedules through the OnChanged
            // hook.
            SelectedDate = dates[0];
        }
    }

    /// <summary>
    /// An OnPlatform&lt;double&gt; resource is turned into the current platform's value through its
    /// conversion. Any other resource is cast directly, so a mismatched T throws.
    /// </summary>
    private static T Resource<T>(string key) => Application.Current!.Resources[key] is OnPlatform<double> onPlatform
        ? (T)(object)(double)onPlatform
        : (T)Application.Current.Resources[key];

    /// <summary>
    /// Visibility depends on the cart: the warning, the service buttons and the comment editor show
    /// only when Items.Count is 0, and the calendar only when it is not 0. PatientContract chooses
    /// between the patient block and the guest form. The send button needs a patient, or a guest
    /// with a last name, a first name, a valid phone and the personal data box ticked, and in both
    /// cases the memo box ticked. The no-Covid and DMS boxes do not affect the button.
    /// </summary>
    private void InitializeComponent()
    {
        Title = "Запись на приём";

        var root = new VerticalStackLayout();
        root.SetBinding(StateContainer.CurrentStateProperty, new Binding("CurrentState"));

        var defaultState = new VerticalStackLayout { Spacing = Resource<double>("Spacing_S") };
        defaultState.SetValue(StateView.StateKeyProperty, STATE_DEFAULT);

        var warningAlert = new Alert();
        warningAlert.SetBinding(Alert.MessageProperty, new Binding("WarningMessage"));
        warningAlert.SetValue(Alert.IconGlyphProperty, Resource<object>("CircleExclamationIconGlyph"));
        warningAlert.BackgroundColor = Resource<Color>("Warning");
        // The alert sets its own IsVisible from its text, so the empty-cart rule shows or hides its holder.
        var warningHolder = new ContentView { Content = warningAlert };
        warningHolder.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data.Items.Count", converter: Resource<IValueConverter>("IsEqualConverter"), converterParameter: 0));
        defaultState.Children.Add(warningHolder);

        calendar = new SfCalendar { StyleId = "calendar", Margin = Resource<Thickness>("Thickness_M_0") };
        calendar.SetBinding(SfCalendar.SelectedDateProperty, new Binding("SelectedDate", BindingMode.TwoWay));
        calendar.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data.Items.Count", converter: Resource<IValueConverter>("IntToBoolConverter")));
        defaultState.Children.Add(calendar);

        var items = new VerticalStackLayout();
        items.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Data.Items"));
        BindableLayout.SetItemTemplate(items, new DataTemplate(LoadItemTemplate));
        defaultState.Children.Add(items);

        var form = new VerticalStackLayout { Spacing = Resource<double>("Spacing_M") };

        var services = new FlexLayout { Wrap = Microsoft.Maui.Layouts.FlexWrap.Wrap };
        services.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Data.Services"));
        BindableLayout.SetItemTemplate(services, CreateServiceButtonTemplate());
        services.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data.Items.Count", converter: Resource<IValueConverter>("IsEqualConverter"), converterParameter: 0));
        form.Children.Add(services);

        var commentEditor = new Editor { StyleId = "comment", Placeholder = "Комментарий к заявке", AutoSize = EditorAutoSizeOption.TextChanges };
        commentEditor.SetBinding(Editor.TextProperty, new Binding("CommentText"));
        commentEditor.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data.Items.Count", converter: Resource<IValueConverter>("IsEqualConverter"), converterParameter: 0));
        form.Children.Add(commentEditor);

        var patientForm = new VerticalStackLayout();
        patientForm.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data.PatientContract", converter: Resource<IValueConverter>("IsNotNullConverter")));
        patientForm.Children.Add(new Label { Text = "Вы будете записаны как пациент:", FontSize = Resource<double>("Font_S"), TextColor = Resource<Color>("Muted") });
        var patientNameLabel = new Label { FontFamily = Resource<string>("FontFamilyBold") };
        patientNameLabel.SetBinding(Label.TextProperty, new Binding("Data.PatientContract.AnonymizedName"));
        patientForm.Children.Add(patientNameLabel);
        var patientCardLabel = new Label();
        patientCardLabel.SetBinding(Label.TextProperty, new Binding("Data.PatientContract.Card", stringFormat: "Карта {0}"));
        patientForm.Children.Add(patientCardLabel);
        form.Children.Add(patientForm);

        var guestForm = new VerticalStackLayout { Spacing = Resource<double>("Spacing_S") };
        guestForm.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data.PatientContract", converter: Resource<IValueConverter>("IsNullConverter")));
        var lastNameEntry = new Entry { StyleId = "lastName", Placeholder = "Фамилия" };
        lastNameEntry.SetBinding(Entry.TextProperty, new Binding("LastNameText"));
        var lastNameValidator = new TextValidationBehavior { Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged, MinimumLength = 1 };
        lastNameEntry.Behaviors.Add(lastNameValidator);
        guestForm.Children.Add(lastNameEntry);
        var firstNameEntry = new Entry { StyleId = "firstName", Placeholder = "Имя" };
        firstNameEntry.SetBinding(Entry.TextProperty, new Binding("FirstNameText"));
        var firstNameValidator = new TextValidationBehavior { Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged, MinimumLength = 1 };
        firstNameEntry.Behaviors.Add(firstNameValidator);
        guestForm.Children.Add(firstNameEntry);
        var middleNameEntry = new Entry { StyleId = "middleName", Placeholder = "Отчество" };
        middleNameEntry.SetBinding(Entry.TextProperty, new Binding("MiddleNameText"));
        guestForm.Children.Add(middleNameEntry);
        phoneEntry = new ConfirmEntry { StyleId = "phone", Type = ConfirmEntryType.Phone, Placeholder = "Телефон (для СМС с кодом)" };
        phoneEntry.SetBinding(Entry.TextProperty, new Binding("PhoneText"));
        guestForm.Children.Add(phoneEntry);
        personalDataAgreement = new CheckAgreement { Type = CheckAgreementType.PersonalData };
        guestForm.Children.Add(personalDataAgreement);
        form.Children.Add(guestForm);

        appointmentMemoAgreement = new CheckAgreement { Type = CheckAgreementType.AppointmentMemo };
        form.Children.Add(appointmentMemoAgreement);
        noCovidAgreement = new CheckAgreement { Type = CheckAgreementType.NoCovid };
        form.Children.Add(noCovidAgreement);
        dmsAgreement = new CheckAgreement { Type = CheckAgreementType.DMS };
        form.Children.Add(dmsAgreement);

        var submitButton = new AppTextIconButton { Text = "Отправить заявку", IconGlyph = "\uF00C", Command = new Command(async () => await OnSubmitCommand()) };
        // Sent only for a known patient or a filled guest form, with the memo ticked, as on CheckUpDetailsPage.
        var guestFormValid = new MultiBinding { Converter = Resource<IMultiValueConverter>("AllTrueConverter") };
        guestFormValid.Bindings.Add(new Binding("IsValid", source: lastNameValidator));
        guestFormValid.Bindings.Add(new Binding("IsValid", source: firstNameValidator));
        guestFormValid.Bindings.Add(new Binding("IsValid", source: phoneEntry));
        guestFormValid.Bindings.Add(new Binding("IsChecked", source: personalDataAgreement));
        var patientReady = new MultiBinding { Converter = Resource<IMultiValueConverter>("AnyTrueConverter") };
        patientReady.Bindings.Add(new Binding("Data.PatientContract", converter: Resource<IValueConverter>("IsNotNullConverter")));
        patientReady.Bindings.Add(guestFormValid);
        var sendEnabled = new MultiBinding { Converter = Resource<IMultiValueConverter>("AllTrueConverter") };
        sendEnabled.Bindings.Add(patientReady);
        sendEnabled.Bindings.Add(new Binding("IsChecked", source: appointmentMemoAgreement));
        submitButton.SetBinding(VisualElement.IsEnabledProperty, sendEnabled);
        form.Children.Add(submitButton);

        defaultState.Children.Add(new ContentBlock { Content = form });
        StateContainer.GetStateViews(root).Add(defaultState);

        var resultState = new VerticalStackLayout
        {
            Spacing = Resource<double>("Spacing_M"),
            Padding = Resource<Thickness>("Thickness_M")
        };
        resultState.SetValue(StateView.StateKeyProperty, STATE_RESULT);
        resultState.Children.Add(new Label
        {
            Text = Resource<string>("CalendarCheckIconGlyph"),
            Style = Resource<Style>("IconLabel"),
            TextColor = Resource<Color>("Success"),
            FontSize = 64,
            HorizontalTextAlignment = TextAlignment.Center
        });
        var resultMessageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
        resultMessageLabel.SetBinding(Label.TextProperty, new Binding("ResultMessage"));
        resultState.Children.Add(resultMessageLabel);
        var backButton = new AppTextIconButton { Text = "Вернуться", IconGlyph = "\uF060", Style = Resource<Style>("AppTextIconButton_Link_S"), HorizontalOptions = LayoutOptions.Center };
        backButton.SetBinding(Button.CommandProperty, new Binding("RefreshCommand"));
        resultState.Children.Add(backButton);
        StateContainer.GetStateViews(root).Add(resultState);

        Content = root;
    }

    /// <summary>
    /// A doctor or diagnostic of the cart (the item of PolyPage.xaml): photo, title, subtitle, the button that
    /// takes it out of the cart, and its free slots of the chosen date.
    /// </summary>
    private object LoadItemTemplate()
    {
        // A 5-unit column for the brand-coloured strip, then a star column for the item's content.
        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(new GridLength(5)), new ColumnDefinition(GridLength.Star))
        };
        grid.Add(new BoxView { Color = Resource<Color>("Brand") });

        var layout = new VerticalStackLayout { Spacing = Resource<double>("Spacing_S"), Padding = Resource<Thickness>("Thickness_M") };

        var imageSize = Resource<double>("ImageList_M");
        // The columns hold the photo at image size, the titles in the remaining width, and a
        // 16-unit column for the remove button.
        var header = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(new GridLength(imageSize)), new ColumnDefinition(GridLength.Star), new ColumnDefinition(new GridLength(16))),
            ColumnSpacing = Resource<double>("Spacing_M")
        };
        var image = new Image { WidthRequest = imageSize, HeightRequest = imageSize, Aspect = Aspect.AspectFill };
        image.SetBinding(Image.SourceProperty, new Binding("ImageUrl", converter: Resource<IValueConverter>("ListItemHeaderControlTemplate_ImageSourceConverter")));
        // The Frame's corner radius rounds the clipped photo.
        header.Add(new ContentView
        {
            WidthRequest = imageSize,
            HeightRequest = imageSize,
            VerticalOptions = LayoutOptions.Start,
            Content = new Frame { CornerRadius = 25, Content = image }
        });
        var titles = new VerticalStackLayout { Spacing = 0, VerticalOptions = LayoutOptions.Center };
        var titleLabel = new Label { FontFamily = Resource<string>("FontFamilyBold") };
        // Within the template, bindings resolve against the cart item itself.
        titleLabel.SetBinding(Label.TextProperty, "Title");
        titles.Children.Add(titleLabel);
        var subtitleLabel = new Label { FontSize = Resource<double>("Font_S"), TextColor = Resource<Color>("Muted") };
        subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");
        subtitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Subtitle", converter: Resource<IValueConverter>("IsNotNullConverter")));
        titles.Children.Add(subtitleLabel);
        header.Add(titles, 1);
        var removeButton = new AppIconButton { Color = Resource<Color>("Link"), Glyph = "\uF057", VerticalOptions = LayoutOptions.Start };
        // The command lives on the page, so it is bound with this page as its source, while "."
        // passes the item as the parameter the PolyPageModelItem command expects.
        removeButton.SetBinding(ImageButton.CommandProperty, new Binding("RemoveItemCommand", source: this));
        removeButton.SetBinding(ImageButton.CommandParameterProperty, ".");
        header.Add(removeButton, 2);
        layout.Children.Add(header);

        var schedules = new FlexLayout { AlignItems = Microsoft.Maui.Layouts.FlexAlignItems.End, Wrap = Microsoft.Maui.Layouts.FlexWrap.Wrap };
        // Each item shows its own list of slots for the selected day.
        schedules.SetBinding(BindableLayout.ItemsSourceProperty, "SelectedDateSchedules");
        BindableLayout.SetItemTemplate(schedules, new DataTemplate(() =>
        {
            var button = new Button { Style = Resource<Style>("PrimaryOutlineButton"), HeightRequest = 30, Padding = 0 };
            button.SetBinding(Button.TextProperty, new Binding("FromDate", stringFormat: "{0:HH:mm}"));
            // The schedules layout's context is the cart item, so the slot command comes from the
            // item, and the slot itself is passed as the parameter.
            button.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectScheduleCommand", source: schedules));
            button.SetBinding(Button.CommandParameterProperty, ".");
            return button;
        }));
        // Shown instead of the buttons when the item has no slot on the chosen day.
        BindableLayout.SetEmptyView(schedules, new Label
        {
            Text = "Расписание на выбранную дату отсутствует",
            FontSize = Resource<double>("Font_S"),
            TextColor = Resource<Color>("Muted")
        });
        layout.Children.Add(schedules);

        grid.Add(layout, 1);

        // Zero content padding lets the brand strip reach the edge of the block.
        return new ContentBlock { ContentPadding = 0, Content = grid };
    }
}
