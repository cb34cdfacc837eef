/*
 * Defines the pages that list diagnostic methods. Each thin subclass of DiagnosticListPageBase
 * sets a title and overrides RetrieveDiagnosticsAsync to fetch diagnostics for one id that Shell
 * supplies as a query property. The base class loads departments first when grouping is on, then
 * asks the subclass for the diagnostics. It groups filtered items under their departments, matches
 * search text against names and builds the details route for a selected item.
 * DiagnosticWithAppointmentListPage follows the same load-then-group pattern for diagnostics that
 * can be booked, and its command puts the chosen diagnostic into the visitor's cart before
 * navigating. In both cases the grouping reads the departments field filled during retrieval, so
 * retrieval has to complete before items are built.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Bririvo.Common;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using static Bririvo.Site.Api.Abstractions.Data.Diagnostics;
using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    
    /// <summary>
    /// Список методов диагностики на главной странице
    /// </summary>
	public class DiagnosticListPage : DiagnosticListPageBase
	{
        /// <summary>
        /// Конструктор
        /// </summary>
		public DiagnosticListPage()
            : base(true)
		{
            // Unlike the other subclasses in this file, this one passes true to the base
            // constructor, so departments are loaded and the list is shown grouped by department.
            Title = "Методы диагностики";
            SearchVisibility = SearchBoxVisibility.Collapsible;
        }

        /// <summary>
        /// Получение данных
        /// </summary>
        /// <param name="refresh">Обновить данные с сервера</param>
        /// <returns>Данные</returns>
        protected override async Task<object?> RetrieveDiagnosticsAsync(bool refresh)
        {
            // A null result from the service yields null data, which the base RetrieveDataAsync
            // passes on unchanged.
            var result = await DataService.Diagnostics.GetDiagnostics(refresh);
            return result?.Data;
		}
    }

    
    /// <summary>
    /// Список методов диагностики из статьи
    /// </summary>
	[QueryProperty(nameof(ArticleId), "ArticleId")]
	public class DiagnosticListByArticlePage : DiagnosticListPageBase
	{
        /// <summary>
        /// Конструктор
        /// </summary>
		public DiagnosticListByArticlePage()
            : base(false)
		{
            // Passing false keeps the list flat, so no departments are requested for this page.
            Title = "Эта статья о методах диагностики";
        }

        /// <summary>
        /// Идентификатор статьи
        /// </summary>
        public int ArticleId { get; set; }
        
        /// <summary>
        /// Получение данных
        /// </summary>
        /// <param name="refresh">Обновить данные с сервера</param>
        /// <returns>Данные</returns>
        protected override async Task<object?> RetrieveDiagnosticsAsync(bool refresh)
        {
            // ArticleId is filled from the "ArticleId" query parameter; if navigation does not
            // supply it, the default 0 is sent to the service.
            var result = await DataService.Diagnostics.GetDiagnosticsByArticle(ArticleId, refresh);
			return result?.Data;
		}
    }

    
    /// <summary>
    /// Список методов диагностики в отделении
    /// </summary>
	[QueryProperty(nameof(DepartmentId), "DepartmentId")]
	public class DiagnosticListByDepartmentPage : DiagnosticListPageBase
	{
        /// <summary>
        /// Конструктор
        /// </summary>
		public DiagnosticListByDepartmentPage()
            : base(false)
		{
            Title = "Методы диагностики в отделении";
            SearchVisibility = SearchBoxVisibility.Collapsible;
        }

        /// <summary>
        /// Идентификатор отделения
        /// </summary>
        public int DepartmentId { get; set; }
        
        /// <summary>
        /// Получение данных
        /// </summary>
        /// <param name="refresh">Обновить данные с сервера</param>
        /// <returns>Данные</returns>
        protected override async Task<object?> RetrieveDiagnosticsAsync(bool refresh)
        {
            // The third argument is passed as false here, whereas the other lookups in this file
            // take only the id and the refresh flag.
            var result = await DataService.Diagnostics.GetDiagnosticsByDepartment(DepartmentId, refresh, false);
            return result?.Data;
        }
    }

    
    /// <summary>
    /// Список методов диагностики в подразделении
    /// </summary>
	[QueryProperty(nameof(SectionId), "SectionId")]
	public class DiagnosticListByDepartmentSectionPage : DiagnosticListPageBase
	{
        /// <summary>
        /// Конструктор
        /// </summary>
		public DiagnosticListByDepartmentSectionPage()
            : base(false)
		{
            Title = "Методы диагностики в подразделении";
        }

        /// <summary>
        /// Идентификатор подразделения
        /// </summary>
        public int SectionId { get; set; }
        
        /// <summary>
        /// Получение данных
        /// </summary>
        /// <param name="refresh">Обновить данные с сервера</param>
        /// <returns>Данные</returns>
        protected override async Task<object?> RetrieveDiagnosticsAsync(bool refresh)
        {
            var result = await DataService.Diagnostics.GetDiagnosticsByDepartmentSection(SectionId, refresh);
            return result?.Data;
        }
    }

    
    /// <summary>
    /// Список методов диагностики при заболевании
    /// </summary>
	[QueryProperty(nameof(DiseaseId), "DiseaseId")]
	public class DiagnosticListByDiseasePage : DiagnosticListPageBase
	{
        /// <summary>
        /// Конструктор
        /// </summary>
		public DiagnosticListByDiseasePage()
            : base(false)
		{
            Title = "Методы диагностики при заболевании";
        }

        /// <summary>
        /// Идентификатор заболевания
        /// </summary>
        public int DiseaseId { get; set; }
        
        /// <summary>
        /// Получение данных
        /// </summary>
        /// <param name="refresh">Обновить данные с сервера</param>
        /// <returns>Данные</returns>
        protected override async Task<object?> RetrieveDiagnosticsAsync(bool refresh)
        {
            var result = await DataService.Diagnostics.GetDiagnosticsByDisease(DiseaseId, refresh);
			return result?.Data;
		}
    }

    /// <summary>
    /// Список методов диагностики на оборудовании
    /// </summary>
    [QueryProperty(nameof(EquipmentId), "EquipmentId")]
	public class DiagnosticListByEquipmentPage : DiagnosticListPageBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
		public DiagnosticListByEquipmentPage()
            : base(false)
		{
            Title = "Исследования, выполняемые на этом оборудовании";
        }

        /// <summary>
        /// Идентификатор оборудования
        /// </summary>
        public int EquipmentId { get; set; }
        
        /// <summary>
        /// Получение данных
        /// </summary>
        /// <param name="refresh">Обновить данные с сервера</param>
        /// <returns>Данные</returns>
        protected override async Task<object?> RetrieveDiagnosticsAsync(bool refresh)
        {
            var result = await DataService.Diagnostics.GetDiagnosticsByEquipment(EquipmentId, refresh);
            return result?.Data;
        }
    }
        
    
    /// <summary>
    /// Список методов диагностики из видеоролика
    /// </summary>
	[QueryProperty(nameof(VideoId), "VideoId")]
	public class DiagnosticListByVideoPage : DiagnosticListPageBase
	{
        /// <summary>
        /// Конструктор
        /// </summary>
		public DiagnosticListByVideoPage()
            : base(false)
		{
            Title = "Это видео о методах диагностики";
        }

        /// <summary>
        /// Идентификатор видеоролика
        /// </summary>
        public int VideoId { get; set; }
        
        /// <summary>
        /// Получение данных
        /// </summary>
        /// <param name="refresh">Обновить данные с сервера</param>
        /// <returns>Данные</returns>
        protected override async Task<object?> RetrieveDiagnosticsAsync(bool refresh)
        {
            var result = await DataService.Diagnostics.GetDiagnosticsByVideo(VideoId, refresh);
			return result?.Data;
		}
    }

    /// <summary>
    /// Список исследований с учетом расписания
    /// </summary>
    public class DiagnosticWithAppointmentListPage : AppListPage
    {
        /// <summary>
        /// Свойство текста при отсутствии расписания
        /// </summary>
        public static readonly BindableProperty NoSchedulesTextProperty = BindableProperty.Create(
            nameof(NoSchedulesText), typeof(string), typeof(DiagnosticWithAppointmentListPage), null, BindingMode.TwoWay);

        /// <summary>
        /// Свойство команды записи на исследование
        /// </summary>
        public static readonly BindableProperty AppointmentCommandProperty = BindableProperty.Create(
            nameof(AppointmentCommand), typeof(IAsyncRelayCommand<DiagnosticWithAppointmentItem>), typeof(DiagnosticWithAppointmentListPage), null, BindingMode.TwoWay);

        /// <summary>
        /// Filled by RetrieveDataAsync and read with a null-forgiving operator in CreateDataItems,
        /// so it must be loaded before items are built.
        /// </summary>
        private GetDepartments.Result? _departments;

        /// <summary>
        /// Конструктор
        /// </summary>
		public DiagnosticWithAppointmentListPage()
		{
            Title = "Выберите исследование";
            SearchPlaceholder = "Наименование";
            SearchVisibility = SearchBoxVisibility.Collapsible;

            // The command parameter is the tapped item; the page switches to the loading state for
            // the whole operation.
            AppointmentCommand = new AsyncRelayCommand<DiagnosticWithAppointmentItem>(async (item) =>
            {
                SetVisualState(AppPageVisualState.Loading);

                try
                {
                    // The null-forgiving operator assumes a visitor always exists; a null here
                    // would fail on the next line.
                    var visitor = (await VisitorService.GetVisitorAsync())!;
                    visitor.Cart.AddDiagnosticId(item!.Id);
                    // The visitor is saved right after the cart changes, so the added diagnostic
                    // is stored before the page navigates away.
                    await VisitorService.SaveVisitorAsync();

                    // The routing data gets its Relative mode set to Default before its Url and
                    // Parameters are used for navigation.
                    var data = AppConstants.Routing.GetPoly(true);
                    data.Relative = RouteDataRelative.Default;

                    await Shell.Current.GoToAsync(data.Url, data.Parameters);
                }
                finally
                {
                    // Runs in finally, so the page leaves the loading state even when saving or
                    // navigation throws; the exception still reaches the command.
                    SetVisualState(AppPageVisualState.Default);
                }
			});

            var list = new DiagnosticWithAppointmentList();
            // Binding the list's property to this page means the text set later in
            // RetrieveDataAsync flows into the control without further code.
            list.SetBinding(DiagnosticWithAppointmentList.NoSchedulesTextProperty, new Binding(nameof(NoSchedulesText), source: this));
            Content = list;
        }

        /// <summary>
        /// Текст при отсутствии расписания
        /// </summary>
        public string NoSchedulesText
        {
            get => (string)GetValue(NoSchedulesTextProperty);
            set => SetValue(NoSchedulesTextProperty, value);
        }

        /// <summary>
        /// Команда записи на исследование
        /// </summary>
        public IAsyncRelayCommand<DiagnosticWithAppointmentItem> AppointmentCommand
        {
            get => (IAsyncRelayCommand<DiagnosticWithAppointmentItem>)GetValue(AppointmentCommandProperty);
            set => SetValue(AppointmentCommandProperty, value);
        }

        /// <summary>
        /// Получение данных
        /// </summary>
        /// <param name="refresh">Обновить данные с сервера</param>
        /// <returns>Данные</returns>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            var departmentsResult = await DataService.Departments.GetDepartments(refresh);
            _departments = departmentsResult?.Data;
            // If departments cannot be loaded, retrieval stops with null, so neither the
            // no-schedule text nor the diagnostics are fetched.
            if (_departments == null)
                return null;

            // The fallback text for items without schedules is read from settings on every
            // retrieval, before the diagnostics themselves.
            NoSchedulesText = await SettingService.GetSettingAsync<string>(DataConstants.Settings.Appointments_NoDiagnosticSchedulesText, true);

            var result = await DataService.Diagnostics.GetDiagnosticsWithAppointment(refresh);
			return result?.Data;
		}

        /// <summary>
        /// Создавние данных для использования в списке
        /// </summary>
        /// <param name="filtered">Переданные данные</param>
        /// <returns>Группированный список</returns>
        protected override IEnumerable<object> CreateDataItems(IEnumerable<object> filtered)
        {
            var results = new List<TitleGroup>();

            var diagnostics = filtered.Cast<DiagnosticWithAppointmentItem>();

            // Only departments that own at least one filtered item become groups, ordered by name;
            // items whose DepartmentId matches no loaded department are dropped. Example: items in
            // departments 3, 3 and 7 with departments {3 "Б", 7 "А", 9 "В"} give group "А" with
            // one item, then "Б" with two; 9 gets no group.
            foreach (var department in _departments!
                    .Where(o => diagnostics.Select(o1 => o1.DepartmentId).Contains(o.Id))
                    .OrderBy(o => o.Name))
            {
                var newGroup = new TitleGroup(department.Name);
                results.Add(newGroup);

                // Items keep their incoming order within each group.
                foreach (var item in diagnostics.Where(o => o.DepartmentId == department.Id))
                {
                    newGroup.Add(item);
                }
            }

            return results;
        }

        /// <summary>
        /// Проверка пункта по фильтру
        /// </summary>
        /// <param name="item">Исследование</param>
        /// <returns>Условие</returns>
        protected override bool IsFilteredItem(object item)
        {
            var diagnostic = (DiagnosticWithAppointmentItem)item;
            // An empty or whitespace search matches every item; otherwise the name must contain
            // the text as a case-insensitive substring.
            var result = string.IsNullOrWhiteSpace(SearchText) ||
                diagnostic.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
			return result;
        }

        /// <summary>
        /// Переход на страницу выбранного пункта
        /// </summary>
        /// <param name="obj">Объект</param>
        protected override async Task NavigateAsync(object obj)
        {
            var item = (DiagnosticWithAppointmentItem)obj;
			// The selected item's Id is the only input to the details route.
			var data = AppConstants.Routing.GetDiagnosticDetails(item.Id);
			await Shell.Current.GoToAsync(data.Url, data.Parameters);
		}
    }

    /// <summary>
    /// Базовый класс списка методов диагностики
    /// </summary>
    public abstract class DiagnosticListPageBase : AppListPage
    {
        /// <summary>
        /// Set once in the constructor; it decides both whether departments are loaded and whether
        /// CreateDataItems groups.
        /// </summary>
        private bool _isGrouped;

        /// <summary>
        /// Конструктор
        /// </summary>
        public DiagnosticListPageBase(bool isGrouped)
        {
            _isGrouped = isGrouped;

            SearchPlaceholder = "Наименование метода диагностики";

            // The list control is told about grouping with the same flag, so it expects the
            // TitleGroup objects built in CreateDataItems.
            Content = new MethodList
            {
                Margin = 10,
                IsGrouped = _isGrouped,
            };
        }

        /// <summary>
        /// Stays null on ungrouped pages, where CreateDataItems never reads it.
        /// </summary>
        private Bririvo.Site.Api.Abstractions.Data.Departments.GetDepartments.Result? _departments;

        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // Departments are fetched before the diagnostics, with the same refresh flag, so the
            // grouping step can look them up by id.
            if (_isGrouped)
            {
                var departmentsResult = await DataService.Departments.GetDepartments(refresh);
                _departments = departmentsResult?.Data;
                // Missing departments end retrieval with null, and the subclass fetch is skipped.
                if (_departments == null)
                    return null;
            }

            // The subclass supplies the actual diagnostic list; its result is returned as is.
            var result = await RetrieveDiagnosticsAsync(refresh);
            return result;
        }

        protected override IEnumerable<object> CreateDataItems(IEnumerable<object> filtered)
        {
            // Flat pages hand the filtered items to the base implementation unchanged.
            if (!_isGrouped)
                return base.CreateDataItems(filtered);

            var results = new List<TitleGroup>();

            // Every item must be a DiagnosticItem, otherwise enumerating the cast throws.
            var diagnostics = filtered.Cast<DiagnosticItem>();

            // Same grouping rule as the appointment page: groups only for departments that have
            // items, sorted by name, and items with an unknown department are omitted.
            foreach (var department in _departments!
                    .Where(o => diagnostics.Select(o1 => o1.DepartmentId).Contains(o.Id))
                    .OrderBy(o => o.Name))
            {
                var newGroup = new TitleGroup(department.Name);
                results.Add(newGroup);

                foreach (var item in diagnostics.Where(o => o.DepartmentId == department.Id))
                {
                    newGroup.Add(item);
                }
            }

            return results;
        }

        protected override bool IsFilteredItem(object item)
        {
            var diagnostic = (DiagnosticItem)item;
            // Empty or whitespace search text keeps every item; otherwise the name is matched as a
            // case-insensitive substring.
            var result = string.IsNullOrWhiteSpace(SearchText) ||
                diagnostic.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
            return result;
        }

        protected override string GetSelectedItemRoute(object selectedItem)
        {
            var diagnostic = (DiagnosticItem)selectedItem;
            // Only the Url part of the details route is returned for the selected item.
            var linkRoute = AppConstants.Routing.GetDiagnosticDetails(diagnostic.Id);
            return linkRoute.Url;
        }

        /// <summary>
        /// Each subclass supplies its own source for the list, usually keyed by an id received
        /// through a query property.
        /// </summary>
        protected abstract Task<object?> RetrieveDiagnosticsAsync(bool refresh);
    }
}
