/*
 * Loads and shows one employee's details in a Shell page whose EmployeeId comes from the
 * "EmployeeId" query parameter. RetrieveDataAsync fetches the details and returns them at once,
 * then a background task loads schedules and sets NearestSchedule and TotalScheduleDays through
 * the dispatcher. NavigateAsync casts the page's Data back to the employee details and turns a
 * tapped item into a route before calling Shell navigation.
 */
using Bririvo.Common;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Employees;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Converters;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Services.Visitors.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(EmployeeId), "EmployeeId")]
public partial class
	EmployeeDetailsPage : AppDetailsPage
{
	#region DependencyProperties

	/// <summary>
	/// Stays null until the background task finds a slot that is available and not tele.
	/// </summary>
	public static readonly BindableProperty NearestScheduleProperty = BindableProperty
		.Create(nameof(NearestSchedule), typeof(DateTime?), typeof(EmployeeDetailsPage), defaultBindingMode: BindingMode.TwoWay);

	/// <summary>
	/// Defaults to 0 and is only changed by the background schedule task.
	/// </summary>
	public static readonly BindableProperty TotalScheduleDaysProperty = BindableProperty
		.Create(nameof(TotalScheduleDays), typeof(int), typeof(EmployeeDetailsPage), 0, BindingMode.TwoWay);

	#endregion DependencyProperties

	private DateTime? _nearestSchedule;

	private int _totalScheduleDays;

	/// <summary>
	/// Cached between calls and reloaded only when it is still null or a refresh is requested.
	/// </summary>
	private GetEmployeeIdsHavingSchedules.Result? _idsWithSchedules;

	#region Properties

	/// <summary>
	/// Идентификатор сотрудника.
	/// </summary>
	public int EmployeeId { get; set; }

	#endregion Properties

	public EmployeeDetailsPage()
	{
		InitializeComponent();
	}

	#region ОBindableProperty

	public DateTime? NearestSchedule
	{
		get => (DateTime?)GetValue(NearestScheduleProperty);
		set => SetValue(NearestScheduleProperty, value);
	}

	public int TotalScheduleDays
	{
		get => (int)GetValue(TotalScheduleDaysProperty);
		set => SetValue(TotalScheduleDaysProperty, value);
	}

	#endregion ОBindableProperty

	/// <summary>
	/// На стадии отображения
	/// извлекает данные о сотруднике
	/// и сохраняет
	/// в свойство-коллекцию <see cref="BindableObject.BindingContext"/>
	/// для привязки в XAML-документе.
	/// </summary>
	protected override async Task<object> RetrieveDataAsync(bool refresh)
	{
		var result = await DataService.Employees
			.GetEmployeeDetails(EmployeeId, refresh);

		var employee = result?.Data;

		// With no employee data, no schedule task starts and the page gets null.
		if (employee is null) return null;

		// This task is not awaited, so the employee is returned right away and the schedule values
		// appear later.
		Task.Run(async () =>
		{
			if (_idsWithSchedules is null || refresh)
			{
				var schedule = await DataService.Employees
					.GetEmployeeIdsHavingSchedules(
						true,
						false,
						refresh);

				_idsWithSchedules = schedule?.Data;
			}

			// A null or empty cached result skips the per-employee schedule request entirely.
			var hasSchedule = _idsWithSchedules?.Any();

			if (hasSchedule is true)
			{
				var idResponse = await DataService.Employees
					.GetEmployeeSchedules(new[] { employee.Id }, refresh);

				var nearest = idResponse?.Data;

				// If no schedules come back, both schedule properties keep their previous values.
				if (nearest is not null && nearest.Any())
				{
					var available = nearest
						.Where(o => o.IsAvailable && o.IsTele is false);

					// This code runs on a thread-pool thread, so the bindable properties are set
					// on the UI dispatcher.
					App.Current.Dispatcher.Dispatch(() =>
					{
						// For example, available slots at 09:00 and 14:00 on one day and 10:00 the
						// next give 09:00 on the first day and a total of 2 days. With no
						// available slots, the result is null and 0.
						NearestSchedule = available.OrderBy(o => o.FromDate).FirstOrDefault()?.FromDate;

						TotalScheduleDays = available.Select(o => o.FromDate.Date).Distinct().Count();
					});
				}
			}
		});

		return employee;
	}

	/// <summary>
	/// Навигация при нажатии пользователем кнопок:
	/// <list type="bullet">
	/// <item>Биография сотрудника.</item>
	/// <item>Кафедра.</item>
	/// <item>Медицинские процедуры.</item>
	/// <item>Фотогалерея.</item>
	/// </list>
	/// На входе - тип нажатой кнопки.
	/// </summary>
	protected override async Task NavigateAsync(object obj)
	{
		// это можно делать, т.к. дата задана, а значит не пустая
		var employee = (GetEmployeeDetails.Result)Data!;

		RouteData? route = null;

		// Toolbar items match on their Key, while "Appointment" arrives as a plain string. An
		// unmatched value leaves route null.
		switch (obj)
		{
			case IconButtonCollectionItem { Key: "Description" }:
				route = AppConstants.Routing
					.GetEmployeeDescription(employee.Id);
				break;

			case IconButtonCollectionItem { Key: "Department" }:
				route = AppConstants.Routing
					.GetDepartmentDetails(employee.DepartmentId);
				break;

			case IconButtonCollectionItem { Key: "Operations" }:
				route = AppConstants.Routing
					.GetOperationListByEmployee(employee.Id);
				break;

			case IconButtonCollectionItem { Key: "ImageGallery" }:
				// This throws if the employee has no ImageGalleryId.
				route = AppConstants.Routing
					.GetImageGallery(employee.ImageGalleryId!.Value);
				break;

			case IconButtonCollectionItem { Key: "Videos" }:
				route = AppConstants.Routing
					.GetVideoListByEmployee(employee.Id);
				break;

			case IconButtonCollectionItem { Key: "Articles" }:
				route = AppConstants.Routing
					.GetArticleListByEmployee(employee.Id);
				break;

			case IconButtonCollectionItem { Key: "Opinions" }:
				route = AppConstants.Routing
					.GetOpinionListByEmployee(employee.Id);
				break;

			case "Appointment":
				// The employee is added to the visitor's cart, and the cart is saved before
				// navigating.
				var visitor = await VisitorService.GetVisitorAsync();
				visitor.Cart.AddEmployeeId(employee.Id);
				await VisitorService.SaveVisitorAsync();

				route = AppConstants.Routing.GetPoly(true);
				route.Relative = RouteDataRelative.Default;
				break;
		}

		// Navigation happens only when one of the cases above has set a route.
		if (route is not null)
		{
			await Shell.Current
				.GoToAsync(route.Url,
				route.Parameters);
		}
	}
}
