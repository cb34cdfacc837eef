/*
 * Builds the shell's flyout menu in code, adding each header, page link and tab group in display
 * order.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Bririvo.Common.Mobile.Controls;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages;

namespace Bririvo.Mobile.GALDEVAN;

public partial class AppShell : Shell
{
    /// <summary>
    /// FindResource checks the shell's own resources first, then falls back to the application's
    /// resources.
    /// </summary>
    private void InitializeComponent()
    {
        object FindResource(string key) =>
            Resources.TryGetValue(key, out var value) ? value : Application.Current!.Resources[key];

        AppFlyoutItem CreateFlyoutItem(string title, string? iconGlyphKey, string? route, System.Type? pageType)
        {
            var item = new AppFlyoutItem { Title = title };
            if (iconGlyphKey != null)
                item.SetValue(AppFlyoutItem.IconGlyphProperty, FindResource(iconGlyphKey));
            if (route != null)
                item.Route = route;
            if (pageType != null)
                item.Items.Add(new ShellContent { ContentTemplate = new DataTemplate(pageType) });
            return item;
        }

        Tab CreateTab(string title, string iconFile, string route, System.Type pageType)
        {
            var tab = new Tab { Title = title, Icon = ImageSource.FromFile(iconFile), Route = route };
            tab.Items.Add(new ShellContent { ContentTemplate = new DataTemplate(pageType) });
            return tab;
        }

        AppFlyoutItem CreateBrandItem(string title, string iconGlyphKey, System.Type pageType)
        {
            var item = new AppFlyoutItem { Title = title };
            item.SetValue(AppFlyoutItem.IconGlyphProperty, FindResource(iconGlyphKey));
            item.SetValue(AppFlyoutItem.BrandIconProperty, true);
            item.SetValue(AppFlyoutItem.IconColorProperty, FindResource("Link"));
            item.SetValue(AppFlyoutItem.TextColorProperty, FindResource("Link"));
            item.Items.Add(new ShellContent { ContentTemplate = new DataTemplate(pageType) });
            return item;
        }

        var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
        NameScope.SetNameScope(this, nameScope);
        nameScope.RegisterName("this", this);

        @this = this;

        FlyoutHeaderBehavior = FlyoutHeaderBehavior.Scroll;
        Shell.SetTitleView(this, new ContentView());

        var itemTemplate = new DataTemplate();
        itemTemplate.LoadTemplate = new cb { root = this, parentValues = new object[] { itemTemplate, this } }.LoadDataTemplate;
        ItemTemplate = itemTemplate;

        var menuItemTemplate = new DataTemplate();
        menuItemTemplate.LoadTemplate = new cc { root = this, parentValues = new object[] { menuItemTemplate, this } }.LoadDataTemplate;
        MenuItemTemplate = menuItemTemplate;

        var notificationListItem = new AppFlyoutItem { Title = "Уведомления" };
        notificationListItem.SetValue(AppFlyoutItem.IconGlyphProperty, FindResource("BellIconGlyph"));
        notificationListItem.SetValue(AppFlyoutItem.BadgeTextProperty, "!");
        notificationListItem.SetBinding(AppFlyoutItem.BadgeIsVisibleProperty, new Binding("UnviewedPushExists", source: this));
        notificationListItem.Route = "notificationList";
        notificationListItem.Items.Add(new ShellContent { ContentTemplate = new DataTemplate(typeof(NotificationListPage)) });
        Items.Add(notificationListItem);

        Items.Add(new MenuItem { Text = "Онлайн-сервисы" });

        patientItem = CreateFlyoutItem("Личный кабинет пациента", "UserIconGlyph", "patient", typeof(PatientPage));
        nameScope.RegisterName("patientItem", patientItem);
        Items.Add(patientItem);

        Items.Add(CreateFlyoutItem("Пропуск для прохода", "QrCodeIconGlyph", "patientQr", typeof(PatientQrPage)));
        Items.Add(CreateFlyoutItem("Пропуск на автомобиль", "CarsIconGlyph", "passCar", typeof(PassCarPage)));

        var appointmentItem = CreateFlyoutItem("Онлайн-запись", "CalendarCheckIconGlyph", null, null);
        appointmentItem.FlyoutDisplayOptions = FlyoutDisplayOptions.AsSingleItem;
        appointmentItem.Items.Add(CreateTab("Врачи", "fas_user_doctor_tab.png", "departmentSectionPolyList", typeof(DepartmentSectionPolyListPage)));
        appointmentItem.Items.Add(CreateTab("Диагностика", "fas_monitor_waveform_tab.png", "diagnosticWithAppointment", typeof(DiagnosticWithAppointmentListPage)));
        appointmentItem.Items.Add(CreateTab("Записаться", "fas_calendar_check_tab.png", "poly", typeof(PolyPage)));
        Items.Add(appointmentItem);

        Items.Add(CreateFlyoutItem("Онлайн-запись на Check-Up", "HeartCircleCheckIconGlyph", "checkUpList", typeof(CheckUpListPage)));
        Items.Add(CreateFlyoutItem("Онлайн-консультация врача", "WebcamIconGlyph", "online", typeof(OnlinePage)));
        Items.Add(CreateFlyoutItem("Онлайн-запрос на лечение", "UserMdChatIconGlyph", "onlineQuestions", typeof(OnlineQuestionsPage)));
        Items.Add(CreateFlyoutItem("Подключение уведомлений", "BellPlusIconGlyph", "notifications", typeof(NotificationsPage)));

        Items.Add(new MenuItem { Text = "Городская клиника" });

        Items.Add(CreateFlyoutItem("О больнице", null, "about", typeof(AboutPage)));
        Items.Add(CreateFlyoutItem("Контакты и схема проезда", "MapMarkerAltIconGlyph", "contacts", typeof(ContactsPage)));
        Items.Add(CreateFlyoutItem("Отделения", null, "departmentList", typeof(DepartmentListPage)));
        Items.Add(CreateFlyoutItem("Специализированные Центры", null, "centerList", typeof(CenterListPage)));

        var employeesItem = CreateFlyoutItem("Врачи и специалисты", null, null, null);
        employeesItem.FlyoutDisplayOptions = FlyoutDisplayOptions.AsSingleItem;
        employeesItem.Items.Add(CreateTab("Врачи", "fas_user_doctor_tab.png", "employeeListDoctors", typeof(EmployeeListDoctorsPage)));
        employeesItem.Items.Add(CreateTab("Администрация", "fas_user_tie_tab.png", "employeeListAdministration", typeof(EmployeeListAdministrationPage)));
        employeesItem.Items.Add(CreateTab("Все сотрудники", "fas_users_tab.png", "employeeList", typeof(EmployeeListPage)));
        Items.Add(employeesItem);

        Items.Add(CreateFlyoutItem("Оборудование и технологии", null, "equipmentList", typeof(EquipmentListPage)));
        Items.Add(CreateFlyoutItem("Отзывы пациентов", null, "opinionList", typeof(OpinionListPage)));

        Items.Add(new MenuItem { Text = "Услуги" });

        Items.Add(CreateFlyoutItem("Платные услуги", null, "paidServices", typeof(PaidServicesPage)));
        Items.Add(CreateFlyoutItem("Стоимость услуг", null, "priceList", typeof(PriceListPage)));

        Items.Add(new MenuItem { Text = "Посмотреть/скачать" });

        Items.Add(CreateFlyoutItem("Вестник Городской клиники", "NewspaperIconGlyph", "bulletin", typeof(BulletinPage)));
        Items.Add(CreateFlyoutItem("Телеканал", "TvRetroIconGlyph", "tv", typeof(TvPage)));
        Items.Add(CreateFlyoutItem("3D-тур по больнице", "CubeIconGlyph", "tour", typeof(TourPage)));
        Items.Add(CreateFlyoutItem("Онлайн-трансляция из Храма", "VideoIconGlyph", "spas", typeof(SpasPage)));

        Items.Add(new MenuItem { Text = "Полезная информация" });

        Items.Add(CreateFlyoutItem("Статьи и новости", null, "articleCategoryList", typeof(ArticleCategoryListPage)));
        Items.Add(CreateFlyoutItem("Видео", null, "videoCategoryList", typeof(VideoCategoryListPage)));
        Items.Add(CreateFlyoutItem("Что мы лечим", null, "diseaseList", typeof(DiseaseListPage)));
        Items.Add(CreateFlyoutItem("Операции", null, "operationList", typeof(OperationListPage)));
        Items.Add(CreateFlyoutItem("Методы лечения", null, "therapyList", typeof(TherapyListPage)));
        Items.Add(CreateFlyoutItem("Методы диагностики", null, "diagnosticList", typeof(DiagnosticListPage)));

        Items.Add(new MenuItem { Text = "Мы в соцсетях" });

        Items.Add(CreateBrandItem("Телеграм-канал", "Brands_TelegramIconGlyph", typeof(TelegramPage)));
        Items.Add(CreateBrandItem("VK Видео", "Brands_VkIconGlyph", typeof(VkPage)));

        Items.Add(new MenuItem());

        var versionItem = new MenuItem();
        versionItem.SetBinding(MenuItem.TextProperty, new Binding("AppVersionText", stringFormat: "Версия приложения - {0}", source: this));
        Items.Add(versionItem);
    }
}
