/*
 * Pages that list clinic employees. Every page except the appointment page derives from
 * EmployeeListPageBase, whose RetrieveDataAsync does three things in order: it loads department
 * categories and departments when the page is grouped, then loads the IDs of employees that have
 * schedules, and then calls the virtual RetrieveEmployeesAsync, which each subclass overrides to
 * fetch its own subset. Pages marked with QueryProperty get their filter ID from the Shell
 * navigation query. EmployeeWithAppointmentListBySectionPage stands apart: it lists employees who
 * take appointments, adds the chosen one to the visitor's cart and moves to the next booking
 * route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Bririvo.Common;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using static Bririvo.Site.Api.Abstractions.Data.Departments;
using static Bririvo.Site.Api.Abstractions.Data.Employees;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Lists all employees. Because isGrouped is true, the base loads categories and departments so
    /// that CreateDataItems can group employees by department under each category.
    /// </summary>
    public class EmployeeListPage : EmployeeListPageBase
    {
        public EmployeeListPage() : base(isGrouped: true)
        {
            Title = "Врачи и специалисты";
            SearchVisibility = SearchBoxVisibility.Collapsible;
        }

        /// <summary>
        /// Hands on the service result's Data, or null when the service returned nothing; the null
        /// then becomes the page's data as it is.
        /// </summary>
        protected async override Task<object> RetrieveEmployeesAsync(bool refresh)
        {
            var result = await DataService.Employees.GetEmployees(refresh);

            return result?.Data;
        }
    }

    /// <summary>
    /// Uses the same data source and grouping as EmployeeListPage and only narrows the filtering.
    /// </summary>
    public class EmployeeListDoctorsPage : EmployeeListPage
    {
        public EmployeeListDoctorsPage()
        {
            Title = "Врачи";
            SearchVisibility = SearchBoxVisibility.Collapsible;
        }

        protected override bool IsFilteredItem(object item)
        {
            var employee = (EmployeeItem)item;

            // The base search check runs first, so an employee is shown only if it matches the
            // search text and is also a doctor.
            return base.IsFilteredItem(item) && employee.IsDoctor;
        }
    }

    public class EmployeeListAdministrationPage : EmployeeListPageBase
    {
        public EmployeeListAdministrationPage() : base(isGrouped: false)
        {
            Title = "Администрация";
        }

        protected async override Task<object> RetrieveEmployeesAsync(bool refresh)
        {
            // Reads the administration department ID with allowCache false, so each load picks up
            // a changed setting before asking for that department's employees.
            var administrationId = await SettingService.GetSettingAsync<int>(DataConstants.Settings.Departments_AdministrationId, allowCache: false);

            var result = await DataService.Employees.GetEmployeesByDepartment(administrationId, refresh);

            return result?.Data;
        }

    }

    /// <summary>
    /// DepartmentId is filled from the navigation query parameter of the same name and stays 0 when
    /// the query lacks it.
    /// </summary>
    [QueryProperty("DepartmentId", "DepartmentId")]
    public class EmployeeListByDepartmentPage : EmployeeListPageBase
    {
        public int DepartmentId { get; set; }

        public EmployeeListByDepartmentPage() : base(isGrouped: false)
        {
            Title = "Специалисты отделения";
            SearchVisibility = SearchBoxVisibility.Collapsible;
        }

        protected async override Task<object> RetrieveEmployeesAsync(bool refresh)
        {
            var result = await DataService.Employees.GetEmployeesByDepartment(DepartmentId, refresh);

            return result?.Data;
        }
    }

    /// <summary>
    /// SectionId comes from the navigation query and selects the department section whose employees
    /// are fetched.
    /// </summary>
    [QueryProperty("SectionId", "SectionId")]
    public class EmployeeListByDepartmentSectionPage : EmployeeListPageBase
    {
        public int SectionId { get; set; }

        public EmployeeListByDepartmentSectionPage() : base(isGrouped: false)
        {
            Title = "Специалисты подразделения";
            SearchVisibility = SearchBoxVisibility.Collapsible;


        }

        protected async override Task<object> RetrieveEmployeesAsync(bool refresh)
        {
            var result = await DataService.Employees.GetEmployeesByDepartmentSection(SectionId, refresh);

            return result?.Data;
        }
    }

    /// <summary>
    /// Derives from AppListPage and not from EmployeeListPageBase, so it loads no schedule IDs,
    /// does no grouping and uses its own list control.
    /// </summary>
    [QueryProperty("SectionId", "SectionId")]
    public class EmployeeWithAppointmentListBySectionPage : AppListPage
    {
        public int SectionId { get; set; }

        /// <summary>
        /// Bound one-way into the list control's NoSchedulesText property by the constructor;
        /// RetrieveDataAsync fills it from settings.
        /// </summary>
        public static readonly BindableProperty NoSchedulesTextProperty = BindableProperty.Create(
            propertyName: nameof(NoSchedulesText),
            returnType: typeof(string),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.OneWay,
            declaringType: typeof(EmployeeWithAppointmentListBySectionPage));
        public string NoSchedulesText
        {
            get => (string)GetValue(NoSchedulesTextProperty);
            set => SetValue(NoSchedulesTextProperty, value);
        }

        public static readonly BindableProperty AppointmentCommandProperty = BindableProperty.Create(
            propertyName: nameof(AppointmentCommand),
            returnType: typeof(IAsyncRelayCommand<EmployeeWithAppointmentItem>),
            defaultValue: default(IAsyncRelayCommand<EmployeeWithAppointmentItem>),
            defaultBindingMode: BindingMode.OneWay,
            declaringType: typeof(EmployeeWithAppointmentListBySectionPage));
        public IAsyncRelayCommand<EmployeeWithAppointmentItem> AppointmentCommand
        {
            get => (IAsyncRelayCommand<EmployeeWithAppointmentItem>)GetValue(AppointmentCommandProperty);
            set => SetValue(AppointmentCommandProperty, value);
        }

        public EmployeeWithAppointmentListBySectionPage()
        {
            Title = "Выберите специалиста";
            SearchPlaceholder = "Фамилия";
            SearchVisibility = SearchBoxVisibility.Collapsible;

            // Booking flow: switch to the loading state, add the employee ID to the visitor's
            // cart, persist the visitor, then navigate to the route from GetPoly.
            AppointmentCommand = new AsyncRelayCommand<EmployeeWithAppointmentItem>(async (item) =>
            {
                SetVisualState(AppPageVisualState.Loading);

                try
                {
                    // Запись на прием

                    var visitor = await VisitorService.GetVisitorAsync().ConfigureAwait(false);

                    visitor.Cart.AddEmployeeId(item.Id);

                    await VisitorService.SaveVisitorAsync().ConfigureAwait(false);


                    // Навигация

                    var route = AppConstants.Routing.GetPoly(true);
                    route.Relative = RouteDataRelative.TwoSlashes;

                    // The navigation is queued and not awaited, so the finally block can reset the
                    // visual state before navigation finishes.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await Shell.Current.GoToAsync(route.Url, route.Parameters).ConfigureAwait(false);
                    });

                }
                finally
                {
                    // Runs in the finally block, so the page also leaves the loading state when
                    // getting or saving the visitor throws; the exception still reaches the
                    // command.
                    MainThread.BeginInvokeOnMainThread(() => SetVisualState(AppPageVisualState.Default));
                }
            }, (item) =>
            {
                // Can-execute returns false while the command is running, so a repeated tap does
                // not start a second booking.
                return !AppointmentCommand.IsRunning;
            });

            var content = new EmployeeWithAppointmentList();
            content.SetBinding(EmployeeWithAppointmentList.NoSchedulesTextProperty, new Binding("NoSchedulesText", source: this));
            Content = content;
        }

        protected async override Task<object> RetrieveDataAsync(bool refresh)
        {
            // The no-schedules text is read fresh from settings on every load, before the employee
            // list is requested.
            NoSchedulesText = await SettingService.GetSettingAsync<string>(DataConstants.Settings.Appointments_NoEmployeeSchedulesText, allowCache: false);

            var result = await DataService.Employees.GetEmployeesWithAppointmentByDepartmentSection(SectionId, refresh);

            return result?.Data;
        }

        /// <summary>
        /// Search matches only a last-name prefix, ignoring case: "ив" matches "Иванов" but not
        /// "Сиваков". A blank search shows everyone.
        /// </summary>
        protected override bool IsFilteredItem(object item)
        {
            var employeeWithAppointment = (EmployeeWithAppointmentItem)item;

            return string.IsNullOrWhiteSpace(SearchText) || employeeWithAppointment.LastName.StartsWith(SearchText, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A list item opens the employee details route. The string "Online" opens the "online"
        /// route with TwoSlashes. Any other argument leaves route null, so nothing happens.
        /// </summary>
        protected async override Task NavigateAsync(object obj)
        {
            RouteData route = null;

            var item = obj as EmployeeWithAppointmentItem;

            if (item != null)
            {
                route = AppConstants.Routing.GetEmployeeDetails(item.Id);
            }
            else
            {
                var action = obj as string;
                if (action == "Online")
                {
                    route = new RouteData("online");
                    route.Relative = RouteDataRelative.TwoSlashes;
                }
            }

            if (route != null)
            {
                await Shell.Current.GoToAsync(route.Url, route.Parameters);
            }
        }
    }

    [QueryProperty("OperationId", "OperationId")]
    public class EmployeeListByOperationPage : EmployeeListPageBase
    {
        public int OperationId { get; set; }

        public EmployeeListByOperationPage() : base(isGrouped: false)
        {
            Title = "Операцию выполняют";
        }

        protected async override Task<object> RetrieveEmployeesAsync(bool refresh)
        {
            var result = await DataService.Employees.GetEmployeesByOperation(OperationId, refresh);

            return result?.Data;
        }
    }

    [QueryProperty("OpinionId", "OpinionId")]
    public class EmployeeListByOpinionPage : EmployeeListPageBase
    {
        public int OpinionId { get; set; }

        public EmployeeListByOpinionPage() : base(isGrouped: false)
        {
            Title = "Этот отзыв о специалистах";
        }

        protected async override Task<object> RetrieveEmployeesAsync(bool refresh)
        {
            var result = await DataService.Employees.GetEmployeesByOpinion(OpinionId, refresh);

            return result?.Data;
        }
    }

    [QueryProperty("VideoId", "VideoId")]
    public class EmployeeListByVideoPage : EmployeeListPageBase
    {
        public int VideoId { get; set; }

        public EmployeeListByVideoPage() : base(isGrouped: false)
        {
            Title = "Это видео о специалистах";
        }

        protected async override Task<object> RetrieveEmployeesAsync(bool refresh)
        {
            var result = await DataService.Employees.GetEmployeesByVideo(VideoId, refresh);

            return result?.Data;
        }
    }

    [QueryProperty("ArticleId", "ArticleId")]
    public class EmployeeAuthorListByArticlePage : EmployeeListPageBase
    {
        public int ArticleId { get; set; }

        public EmployeeAuthorListByArticlePage() : base(isGrouped: false)
        {
            Title = "Авторы статьи";
        }

        protected async override Task<object> RetrieveEmployeesAsync(bool refresh)
        {
            var result = await DataService.Employees.GetEmployeeAuthorsByArticle(ArticleId, refresh);

            return result?.Data;
        }
    }

    /// <summary>
    /// Shared base for the employee list pages. Subclasses supply the employees through
    /// RetrieveEmployeesAsync, and the base handles schedule IDs, search, grouping and item
    /// navigation.
    /// </summary>
    public class EmployeeListPageBase : AppListPage
    {
        /// <summary>
        /// Fixed at construction. It decides whether categories and departments are loaded and
        /// whether CreateDataItems builds groups.
        /// </summary>
        private bool _isGrouped;

        /// <summary>
        /// IDs of employees having schedules, bound one-way into the EmployeeList control's
        /// property of the same name.
        /// </summary>
        public static readonly BindableProperty IdsWithSchedulesProperty = BindableProperty.Create(
            propertyName: nameof(IdsWithSchedules),
            returnType: typeof(List<int>),
            defaultValue: default(List<int>),
            defaultBindingMode: BindingMode.OneWay,
            declaringType: typeof(EmployeeListPageBase));
        public List<int> IdsWithSchedules
        {
            get => (List<int>)GetValue(IdsWithSchedulesProperty);
            set => SetValue(IdsWithSchedulesProperty, value);
        }

        public EmployeeListPageBase(bool isGrouped)
        {
            _isGrouped = isGrouped;

            SearchPlaceholder = "Фамилия, специальность или должность";

            var content = new EmployeeList
            {
                IsGrouped = _isGrouped
            };

            content.SetBinding(EmployeeList.IdsWithSchedulesProperty, new Binding("IdsWithSchedules", source: this));

            Content = content;
        }

        /// <summary>
        /// Filled only on grouped pages by RetrieveDataAsync and read by CreateDataItems when it
        /// builds groups.
        /// </summary>
        private List<DepartmentCategoryItem> _categories;
        private List<DepartmentItem> _departments;

        protected async override Task<object> RetrieveDataAsync(bool refresh)
        {
            if (_isGrouped)
            {
                var resultCategories = await DataService.Departments.GetDepartmentCategories(refresh);

                _categories = resultCategories?.Data;

                var resultDepartments = await DataService.Departments.GetDepartments(refresh);

                _departments = resultDepartments?.Data;

                // If either list failed to load, the method returns null right away and fetches
                // neither schedule IDs nor employees.
                if (_categories == null || _departments == null)
                {
                    return default;
                }
            }

            // Runs on grouped and ungrouped pages alike. When the result has no data,
            // IdsWithSchedules keeps its previous value.
            var result = await DataService.Employees.GetEmployeeIdsHavingSchedules(true, false, refresh);

            if (result?.Data != null)
            {
                // The data is copied into a new list, so the bound property never shares the
                // service's collection.
                IdsWithSchedules = new List<int>(result.Data);
            }

            // The page's data is whatever the subclass returns, null included.
            return await RetrieveEmployeesAsync(refresh);
        }

        protected override IEnumerable<object> CreateDataItems(IEnumerable<object> filtered)
        {
            if (!_isGrouped)
            {
                return base.CreateDataItems(filtered);
            }
            else
            {
                // Builds one group per (category, department) pair that has filtered employees,
                // then appends departments with no categories under a fixed "Прочие подразделения"
                // title. For example, with categories A and B and department 5 having CategoryIds
                // [A, B] and employees 1 and 2, two groups (5, A) and (5, B) each hold both
                // employees. Employees whose department is missing from _departments are left out.
                var groups = new List<TitleGroup>();

                // Cast is lazy, so the filtered sequence is enumerated again by each Where and
                // Select below.
                var employees = filtered.Cast<EmployeeItem>();

                foreach (var category in _categories)
                {
                    var departments = _departments.Where(o => o.CategoryIds?.Contains(category.Id) == true
                        && employees.Select(o1 => o1.DepartmentId).Contains(o.Id));

                    if (departments.Any())
                    {
                        foreach (var department in departments)
                        {
                            var group = new TitleGroup(department.Name, category.Name);

                            groups.Add(group);

                            foreach (var employee in employees.Where(o => o.DepartmentId == department.Id))
                            {
                                group.Add(employee);
                            }
                        }
                    }
                }

                // Departments whose CategoryIds is null or empty and that contain at least one
                // filtered employee.
                var otherDepartments = _departments.Where(o => (o.CategoryIds == null || !o.CategoryIds.Any())
                    && employees.Select(o1 => o1.DepartmentId).Contains(o.Id));
                foreach (var department in otherDepartments)
                {
                    var group = new TitleGroup(department.Name, "Прочие подразделения");

                    groups.Add(group);

                    foreach (var employee in employees.Where(o => o.DepartmentId == department.Id))
                    {
                        group.Add(employee);
                    }
                }

                return groups;
            }
        }

        /// <summary>
        /// Matches when the search is blank, when the last name starts with the text, or when the
        /// position contains it anywhere, ignoring case. For example, "хирург" matches the position
        /// "Врач-хирург".
        /// </summary>
        protected override bool IsFilteredItem(object item)
        {
            var employee = (EmployeeItem)item;

            return string.IsNullOrWhiteSpace(SearchText) || employee.LastName.StartsWith(SearchText, StringComparison.OrdinalIgnoreCase)
                || employee.Position.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The selected item is cast to EmployeeItem, and its ID picks the employee details route.
        /// </summary>
        protected override string GetSelectedItemRoute(object selectedItem)
        {
            return AppConstants.Routing.GetEmployeeDetails(((EmployeeItem)selectedItem).Id).Url;
        }

        /// <summary>
        /// Default returns null; every concrete list page overrides this to fetch its subset.
        /// </summary>
        protected virtual Task<object> RetrieveEmployeesAsync(bool refresh)
        {
            return Task.FromResult<object>(null);
        }
    }
}
