/*
 * Boots the app: it builds the service provider, resolves the logger, device and user services,
 * registers the Syncfusion license, loads the XAML, maps route strings to page types for Shell
 * navigation, and installs AppShell as the main page. It then connects outside events to the
 * in-process WeakReferenceMessenger. Theme changes and window lifecycle events (hooked in
 * CreateWindow) are sent as AppEventMessage values, and an Activated message starts a recount of
 * unviewed pushes. WarningMessage payloads are shown as alerts on the current Shell page. Firebase
 * notifications refresh the unviewed state when they arrive and, when tapped, navigate to the
 * route named by the payload's goto key.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Plugin.Firebase.CloudMessaging;
using Syncfusion.Licensing;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Mobile.GALDEVAN.Pages;
using Bririvo.Services.Data.Mobile;
using Bririvo.Services.Data.Mobile.GALDEVAN;
using Bririvo.Services.Device.Mobile;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Settings.Abstractions;
using Bririvo.Services.Settings.Mobile;
using Bririvo.Services.Settings.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile;
using Bririvo.Services.Users.Mobile.Abstractions;
using FileSystem = Microsoft.Maui.Storage.FileSystem;

namespace Bririvo.Mobile.GALDEVAN;

public partial class App : Application
{
    /// <summary>
    /// Set once in the constructor from Services and read later by the message and Firebase
    /// handlers, which run long after construction.
    /// </summary>
    private ILogger<App> _logger;
    private IDeviceService _deviceService;
    private IUserService _userService;

    /// <summary>
    /// The order of steps matters: services must exist before the fields are resolved, routes must
    /// be registered before Shell can navigate to them, and MainPage must be set before
    /// CreateWindow wraps it in a window.
    /// </summary>
    public App()
    {
        // Built first because the three fields below are resolved from this provider, and other
        // code reaches the same container through App.Current.Services.
        Services = ConfigureServices();

        // GetService returns null for a type that is not registered. The ! only silences the
        // compiler, so a missing registration shows up later as a NullReferenceException when the
        // field is first used, not here.
        _logger = Services.GetService<ILogger<App>>()!;
        _deviceService = Services.GetService<IDeviceService>()!;
        _userService = Services.GetService<IUserService>()!;

        // Registered before InitializeComponent and before the shell and its pages are created, so
        // the license is in place before any Syncfusion control is built.
        SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

        InitializeComponent();

        // Each route maps a string to a page type so that Shell.Current.GoToAsync can create the
        // page by name. Names are matched exactly, so callers must use the same spelling and
        // casing as given here.
        Routing.RegisterRoute("about", typeof(AboutPage));
        Routing.RegisterRoute("bulletin", typeof(BulletinPage));
        Routing.RegisterRoute("home", typeof(HomePage));
        Routing.RegisterRoute("imageGallery", typeof(ImageGalleryPage));
        Routing.RegisterRoute("paidServices", typeof(PaidServicesPage));
        Routing.RegisterRoute("resetPassword", typeof(ResetPasswordPage));
        Routing.RegisterRoute("spas", typeof(SpasPage));
        Routing.RegisterRoute("telegram", typeof(TelegramPage));
        Routing.RegisterRoute("tour", typeof(TourPage));
        Routing.RegisterRoute("tv", typeof(TvPage));
        Routing.RegisterRoute("vk", typeof(VkPage));
        Routing.RegisterRoute("articleDetails", typeof(ArticleDetailsPage));
        Routing.RegisterRoute("articleListByCategory", typeof(ArticleListByCategoryPage));
        Routing.RegisterRoute("articleListByDepartment", typeof(ArticleListByDepartmentPage));
        Routing.RegisterRoute("articleListByDepartmentSection", typeof(ArticleListByDepartmentSectionPage));
        Routing.RegisterRoute("articleListByDiagnostic", typeof(ArticleListByDiagnosticPage));
        Routing.RegisterRoute("articleListByDisease", typeof(ArticleListByDiseasePage));
        Routing.RegisterRoute("articleListByEmployee", typeof(ArticleListByEmployeePage));
        Routing.RegisterRoute("articleListByOperation", typeof(ArticleListByOperationPage));
        Routing.RegisterRoute("articleListByTherapy", typeof(ArticleListByTherapyPage));
        Routing.RegisterRoute("articleCategoryList", typeof(ArticleCategoryListPage));
        Routing.RegisterRoute("centerDetails", typeof(CenterDetailsPage));
        Routing.RegisterRoute("centerList", typeof(CenterListPage));
        // Unlike its neighbours, this route name starts with a capital letter and ends in Route,
        // so navigation must use "CheckUpAboutRoute" exactly.
        Routing.RegisterRoute("CheckUpAboutRoute", typeof(CheckUpAboutPage));
        Routing.RegisterRoute("checkUpDetails", typeof(CheckUpDetailsPage));
        Routing.RegisterRoute("checkUpList", typeof(CheckUpListPage));
        Routing.RegisterRoute("contacts", typeof(ContactsPage));
        Routing.RegisterRoute("contactsTransport", typeof(ContactsTransportPage));
        Routing.RegisterRoute("departmentDescription", typeof(DepartmentDescriptionPage));
        Routing.RegisterRoute("departmentDetails", typeof(DepartmentDetailsPage));
        Routing.RegisterRoute("departmentList", typeof(DepartmentListPage));
        Routing.RegisterRoute("departmentListByArticle", typeof(DepartmentListByArticlePage));
        Routing.RegisterRoute("departmentListByDisease", typeof(DepartmentListByDiseasePage));
        Routing.RegisterRoute("departmentListByIds", typeof(DepartmentListByIdsPage));
        Routing.RegisterRoute("departmentListByOpinion", typeof(DepartmentListByOpinionPage));
        Routing.RegisterRoute("departmentListByVideo", typeof(DepartmentListByVideoPage));
        Routing.RegisterRoute("departmentPhoneList", typeof(DepartmentPhoneListPage));
        Routing.RegisterRoute("departmentSectionDetails", typeof(DepartmentSectionDetailsPage));
        Routing.RegisterRoute("departmentSectionList", typeof(DepartmentSectionListPage));
        Routing.RegisterRoute("departmentSectionPolyList", typeof(DepartmentSectionPolyListPage));
        Routing.RegisterRoute("diagnosticDetails", typeof(DiagnosticDetailsPage));
        Routing.RegisterRoute("diagnosticList", typeof(DiagnosticListPage));
        Routing.RegisterRoute("diagnosticListByArticle", typeof(DiagnosticListByArticlePage));
        Routing.RegisterRoute("diagnosticListByDepartment", typeof(DiagnosticListByDepartmentPage));
        Routing.RegisterRoute("diagnosticListByDepartmentSection", typeof(DiagnosticListByDepartmentSectionPage));
        Routing.RegisterRoute("diagnosticListByDisease", typeof(DiagnosticListByDiseasePage));
        Routing.RegisterRoute("diagnosticListByEquipment", typeof(DiagnosticListByEquipmentPage));
        Routing.RegisterRoute("diagnosticListByVideo", typeof(DiagnosticListByVideoPage));
        // The route name here differs from the page type name, so search by route string rather
        // than by page name when tracing navigation to this page.
        Routing.RegisterRoute("diagnosticWithAppointment", typeof(DiagnosticWithAppointmentListPage));
        Routing.RegisterRoute("diseaseDetails", typeof(DiseaseDetailsPage));
        Routing.RegisterRoute("diseaseList", typeof(DiseaseListPage));
        Routing.RegisterRoute("diseaseListByArticle", typeof(DiseaseListByArticlePage));
        Routing.RegisterRoute("diseaseListByDepartment", typeof(DiseaseListByDepartmentPage));
        Routing.RegisterRoute("diseaseListByDepartmentSection", typeof(DiseaseListByDepartmentSectionPage));
        Routing.RegisterRoute("diseaseListByDiagnostic", typeof(DiseaseListByDiagnosticPage));
        Routing.RegisterRoute("diseaseListByEmployee", typeof(DiseaseListByEmployeePage));
        Routing.RegisterRoute("diseaseListByOperation", typeof(DiseaseListByOperationPage));
        Routing.RegisterRoute("diseaseListByTherapy", typeof(DiseaseListByTherapyPage));
        Routing.RegisterRoute("diseaseListByVideo", typeof(DiseaseListByVideoPage));
        Routing.RegisterRoute("employeeDetails", typeof(EmployeeDetailsPage));
        Routing.RegisterRoute("employeeDescription", typeof(EmployeeDescriptionPage));
        Routing.RegisterRoute("employeeList", typeof(EmployeeListPage));
        Routing.RegisterRoute("employeeListDoctors", typeof(EmployeeListDoctorsPage));
        Routing.RegisterRoute("employeeListAdministration", typeof(EmployeeListAdministrationPage));
        Routing.RegisterRoute("employeeListByDepartment", typeof(EmployeeListByDepartmentPage));
        Routing.RegisterRoute("employeeListByDepartmentSection", typeof(EmployeeListByDepartmentSectionPage));
        Routing.RegisterRoute("employeeListByOperation", typeof(EmployeeListByOperationPage));
        Routing.RegisterRoute("employeeListByOpinion", typeof(EmployeeListByOpinionPage));
        Routing.RegisterRoute("employeeListByVideo", typeof(EmployeeListByVideoPage));
        Routing.RegisterRoute("employeeAuthorListByArticle", typeof(EmployeeAuthorListByArticlePage));
        Routing.RegisterRoute("employeeWithAppointmentListBySection", typeof(EmployeeWithAppointmentListBySectionPage));
        Routing.RegisterRoute("equipmentDetails", typeof(EquipmentDetailsPage));
        Routing.RegisterRoute("equipmentList", typeof(EquipmentListPage));
        Routing.RegisterRoute("equipmentListByDepartment", typeof(EquipmentListByDepartmentPage));
        Routing.RegisterRoute("equipmentListByDiagnostic", typeof(EquipmentListByDiagnosticPage));
        Routing.RegisterRoute("equipmentListByOperation", typeof(EquipmentListByOperationPage));
        Routing.RegisterRoute("equipmentListByTherapy", typeof(EquipmentListByTherapyPage));
        Routing.RegisterRoute("notificationList", typeof(NotificationListPage));
        Routing.RegisterRoute("notifications", typeof(NotificationsPage));
        Routing.RegisterRoute("operationDetails", typeof(OperationDetailsPage));
        Routing.RegisterRoute("operationList", typeof(OperationListPage));
        Routing.RegisterRoute("operationListByArticle", typeof(OperationListByArticlePage));
        Routing.RegisterRoute("operationListByDepartment", typeof(OperationListByDepartmentPage));
        Routing.RegisterRoute("operationListByDepartmentSection", typeof(OperationListByDepartmentSectionPage));
        Routing.RegisterRoute("operationListByDisease", typeof(OperationListByDiseasePage));
        Routing.RegisterRoute("operationListByEmployee", typeof(OperationListByEmployeePage));
        Routing.RegisterRoute("operationListByEquipment", typeof(OperationListByEquipmentPage));
        Routing.RegisterRoute("operationListByVideo", typeof(OperationListByVideoPage));
        Routing.RegisterRoute("opinionDetails", typeof(OpinionDetailsPage));
        Routing.RegisterRoute("opinionList", typeof(OpinionListPage));
        Routing.RegisterRoute("opinionListByDepartment", typeof(OpinionListByDepartmentPage));
        Routing.RegisterRoute("opinionListByDiagnostic", typeof(OpinionListByDiagnosticPage));
        Routing.RegisterRoute("opinionListByDisease", typeof(OpinionListByDiseasePage));
        Routing.RegisterRoute("opinionListByEmployee", typeof(OpinionListByEmployeePage));
        Routing.RegisterRoute("opinionListByOperation", typeof(OpinionListByOperationPage));
        Routing.RegisterRoute("opinionListByTherapy", typeof(OpinionListByTherapyPage));
        Routing.RegisterRoute("patient", typeof(PatientPage));
        Routing.RegisterRoute("patientAcquiringList", typeof(PatientAcquiringListPage));
        Routing.RegisterRoute("patientAppointmentList", typeof(PatientAppointmentListPage));
        Routing.RegisterRoute("patientConsultationList", typeof(PatientConsultationListPage));
        // This route name also differs from its page type, which is
        // PatientDataCategoryDetailsPage.
        Routing.RegisterRoute("patientDataDetails", typeof(PatientDataCategoryDetailsPage));
        Routing.RegisterRoute("patientEndoscopyList", typeof(PatientEndoscopyListPage));
        Routing.RegisterRoute("patientEpicriseList", typeof(PatientEpicriseListPage));
        Routing.RegisterRoute("patientFunctionalList", typeof(PatientFunctionalListPage));
        Routing.RegisterRoute("patientHistologyList", typeof(PatientHistologyListPage));
        Routing.RegisterRoute("patientIosSecurityWarning", typeof(PatientIosSecurityWarningPage));
        Routing.RegisterRoute("patientLaboratoryList", typeof(PatientLaboratoryListPage));
        Routing.RegisterRoute("patientManipulationList", typeof(PatientManipulationListPage));
        Routing.RegisterRoute("patientPayDeposit", typeof(PatientPayDepositPage));
        Routing.RegisterRoute("patientPaymentList", typeof(PatientPaymentListPage));
        Routing.RegisterRoute("patientPrescriptionDetails", typeof(PatientPrescriptionDetailsPage));
        Routing.RegisterRoute("patientPrescriptionList", typeof(PatientPrescriptionsListPage));
        Routing.RegisterRoute("patientQr", typeof(PatientQrPage));
        Routing.RegisterRoute("patientRayList", typeof(PatientRayListPage));
        Routing.RegisterRoute("passCar", typeof(PassCarPage));
        Routing.RegisterRoute("passCarOrder", typeof(PassCarOrderPage));
        Routing.RegisterRoute("pay", typeof(PayPage));
        Routing.RegisterRoute("poly", typeof(PolyPage));
        Routing.RegisterRoute("priceList", typeof(PriceListPage));
        Routing.RegisterRoute("priceListByDepartment", typeof(PriceListByDepartmentPage));
        Routing.RegisterRoute("priceListByDepartmentSection", typeof(PriceListByDepartmentSectionPage));
        Routing.RegisterRoute("priceListByDiagnostic", typeof(PriceListByDiagnosticPage));
        Routing.RegisterRoute("priceListByEmployee", typeof(PriceListByEmployeePage));
        Routing.RegisterRoute("priceListByOperation", typeof(PriceListByOperationPage));
        Routing.RegisterRoute("priceListByTherapy", typeof(PriceListByTherapyPage));
        Routing.RegisterRoute("therapyDetails", typeof(TherapyDetailsPage));
        Routing.RegisterRoute("therapyList", typeof(TherapyListPage));
        Routing.RegisterRoute("therapyListByArticle", typeof(TherapyListByArticlePage));
        Routing.RegisterRoute("therapyListByDepartment", typeof(TherapyListByDepartmentPage));
        Routing.RegisterRoute("therapyListByDepartmentSection", typeof(TherapyListByDepartmentSectionPage));
        Routing.RegisterRoute("therapyListByDisease", typeof(TherapyListByDiseasePage));
        Routing.RegisterRoute("therapyListByEquipment", typeof(TherapyListByEquipmentPage));
        Routing.RegisterRoute("therapyListByVideo", typeof(TherapyListByVideoPage));
        Routing.RegisterRoute("videoDetails", typeof(VideoDetailsPage));
        Routing.RegisterRoute("videoListByCategory", typeof(VideoListByCategoryPage));
        Routing.RegisterRoute("videoListByDepartment", typeof(VideoListByDepartmentPage));
        Routing.RegisterRoute("videoListByDiagnostic", typeof(VideoListByDiagnosticPage));
        Routing.RegisterRoute("videoListByEmployee", typeof(VideoListByEmployeePage));
        Routing.RegisterRoute("videoListByOperation", typeof(VideoListByOperationPage));
        Routing.RegisterRoute("videoListByTherapy", typeof(VideoListByTherapyPage));
        Routing.RegisterRoute("videoCategoryList", typeof(VideoCategoryListPage));

        // Set after every route is registered, so any navigation AppShell starts during its
        // construction can already resolve them. The base CreateWindow then wraps this page in the
        // window.
        MainPage = new AppShell();

        // Внутрецнний пуш события
        Current.RequestedThemeChanged += (s, a) => WeakReferenceMessenger.Default.Send(new AppEventMessage(AppEventMessageType.ThemeChanged));

        // The App itself is the recipient. WeakReferenceMessenger holds recipients weakly, but the
        // App lives as long as the process, so this handler stays registered. Senders include the
        // theme hook above and the window hooks in CreateWindow.
        WeakReferenceMessenger.Default.Register<AppEventMessage>(this, (r, m) =>
        {
            // Only Activated is handled here. Each time the window comes to the foreground, the
            // unviewed push count is checked again, using the device service's push app name.
            if (m.Value == AppEventMessageType.Activated) // Если вызвали событие Activation
            {
                // Обновляем количество непросмотренных сообщений
                _ = _userService.CheckUnviewedPushAndNotifyAsync(_deviceService.PushAppName);
            }
        });

        // Any code can send a WarningMessage whose payload carries a title, message and button
        // text, and it is shown here as a modal alert.
        WeakReferenceMessenger.Default.Register<WarningMessage>(this, (r, m) =>
        {
            // Marshalled to the main thread because a message can be sent from a background
            // thread, and UI calls such as DisplayAlert must run on the UI thread. This needs
            // Shell.Current to have a current page when the alert runs.
            MainThread.BeginInvokeOnMainThread(async () => await Shell.Current.CurrentPage.DisplayAlert(m.Value.Title, m.Value.Message, m.Value.ButtonText));
        });

        // Firebase пуш события
        CrossFirebaseCloudMessaging.Current.NotificationReceived += (sender, e) =>
        {
            // Runs when a notification arrives while the app is running. The returned task is not
            // awaited, so the event handler returns without waiting for the update.
            _userService.NotifyUnviewedPushAsync(true);
        };

        CrossFirebaseCloudMessaging.Current.NotificationTapped += (sender, e) =>
        {
            // The try covers only what runs synchronously: reading the payload and starting
            // navigation. The GoToAsync task is discarded, so a failure inside that navigation is
            // not caught here.
            try
            {
                // A payload without a goto key gives null, and then nothing happens. The value is
                // taken as a route string, with no check against the registered routes.
                string? go = e.Notification.Data.ContainsKey("goto") ? e.Notification.Data["goto"] : null;

                // The /// prefix makes Shell resolve the value as an absolute route from the shell
                // root. For example, goto = "notifications" becomes GoToAsync("///notifications").
                if (go != null) _ = Shell.Current.GoToAsync("///" + go);
            }
            catch (Exception ex)
            {
                // The payload is serialized into the exception's Data before logging, so the
                // logged error shows which goto value or other data caused the failure.
                ex.Data.Add("Data", JsonConvert.SerializeObject(e.Notification.Data));
                _logger.LogError(ex, "Ошибка при клике на push");
            }
        };
    }

    /// <summary>
    /// Hides Application.Current with a typed version so callers can reach Services and
    /// AppLinkHandler without casting. The cast holds because this App is the running application.
    /// </summary>
    public static new App Current => (App)Application.Current;
    /// <summary>
    /// Get-only: assigned once at the start of the constructor and shared by everything that
    /// resolves services through App.Current.
    /// </summary>
    public IServiceProvider Services { get; }

    public Action? AppLinkHandler { get; set; }

    /// <summary>
    /// Turns every window lifecycle event into an AppEventMessage on the default messenger, so
    /// subscribers react to app state without holding a reference to the window. The constructor's
    /// handler consumes Activated, and other event types reach any other subscribers.
    /// </summary>
    protected override Window CreateWindow(IActivationState? activationState)
    {
        // The base implementation creates the window around MainPage, which the constructor has
        // already set to AppShell.
        var window = base.CreateWindow(activationState);

        // Each handler is a one-line relay, so one window event sends exactly one message of the
        // matching type. Adding a new lifecycle message means adding a hook here and an
        // AppEventMessageType value.
        window.Created += (s, e) => WeakReferenceMessenger.Default.Send(new AppEventMessage(AppEventMessageType.Created));
        window.Activated += (s, e) => WeakReferenceMessenger.Default.Send(new AppEventMessage(AppEventMessageType.Activated));
        window.Deactivated += (s, e) => WeakReferenceMessenger.Default.Send(new AppEventMessage(AppEventMessageType.Deactivated));
        window.Stopped += (s, e) => WeakReferenceMessenger.Default.Send(new AppEventMessage(AppEventMessageType.Stopped));
        window.Resumed += (s, e) => WeakReferenceMessenger.Default.Send(new AppEventMessage(AppEventMessageType.Resumed));
        window.Destroying += (s, e) => WeakReferenceMessenger.Default.Send(new AppEventMessage(AppEventMessageType.Destroying));

        return window;
    }
}
