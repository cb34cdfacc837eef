using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Users.Mobile.GALDEVAN;
using Bririvo.Common.Mobile;
using Bririvo.Common.Mobile.Abstractions;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Site.Api.Abstractions.Data;
using Bririvo.Services.Device.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages.Base;

/// <summary>
/// Базовый класс страниц приложения, которые отображают данные.
/// Вы можете переопределить:
/// <see cref="AppPageBase.OnAppearingAsync"/> - чтобы определить действия при появлении страницы.
/// <see cref="AppPageBase.OnPatientEventAsync"/> - в случае получения событий в отношении пациентов.
/// <see cref="AppPageBase.OnUserEventAsync"/> - в случае получения событий в отношении пользователя.
/// <see cref="RetrieveDataAsync"/> - для предоставления данных.
/// Можно устанавливать свойства <see cref="AutoSetPageTitle"/> и <see cref="RefreshEnabled"/>.
/// В случае ошибки получения данных <see cref="RetrieveDataAsync"/> на основе устанавливается <see cref="LoadDataStatus"/> в <see cref="LoadDataStatusName.Fail"/>, что вызывает отображение сообщения об ошибке из App.xaml, AppDataPageBase.xaml.
/// </summary>
public partial class AppDataPageBase : AppPageBase
{
	/// <summary>
	/// Resolved from the app service container rather than injected, so pages can keep a
	/// parameterless constructor for XAML.
	/// </summary>
	private readonly ILogger<AppDataPageBase> _logger;

	public AppDataPageBase()
	{
		_logger = App.Current.Services.GetService<ILogger<AppDataPageBase>>();

		DataService = App.Current.Services.GetService<IDataService>();
		RefreshEnabled = true;

		// The command parameter is a nullable bool; a missing parameter means a plain load without
		// refresh.
		LoadDataCommand = new Command(async refresh => await LoadDataAsync((bool?)refresh ?? false));
		RefreshCommand = new Command(async refreshView => await RefreshAsync());
	}

	/// <summary>
	/// Режим загрузки данных.
	/// </summary>
	public enum LoadDataBehaviorName
	{
		/// <summary>
		/// Без загрузки данных.
		/// </summary>
		None,

		/// <summary>
		/// Загрузить данные.
		/// </summary>
		LoadData,

		/// <summary>
		/// Загрузить данные с учётом обновления.
		/// </summary>
		LoadDataWithRefresh
	}

	/// <summary>
	/// Состояние загрузки в соответствии с данными.
	/// </summary>
	public enum LoadDataStatusName
	{
		/// <summary>
		/// Нет знаения.
		/// </summary>
		None,

		Loading,
		Success,
		Fail
	}

	private bool _isLoadBehaviorFinished;
	private LoadDataBehaviorName _loadDataBehavior = LoadDataBehaviorName.LoadData;

	/// <summary>
	/// Режим загрузки данных.
	/// </summary>
	public LoadDataBehaviorName LoadDataBehavior
	{
		get => _loadDataBehavior;
		set
		{
			// Changing the mode re-arms the load, so the next appearance runs it again even if it
			// already ran.
			_isLoadBehaviorFinished = false;
			_loadDataBehavior = value;
		}
	}

	private string _lastUserId;

	/// <summary>
	/// Сервис данных.
	/// </summary>
	public IDataService DataService { get; }

	/// <inheritdoc />
	protected override async Task OnAppearingAsync()
	{
		await base.OnAppearingAsync();

		// An unauthenticated session is tracked as null, so signing in or out also counts as a
		// user change.
		var userId = UserService.IsUserAuthenticated ? UserService.User.Id : null;

		// Loads on first appearance, after LoadDataBehavior changes, or when the user differs from
		// the one last loaded for.
		if (!_isLoadBehaviorFinished ||
			_lastUserId != userId)
		{
			_lastUserId = userId;
			RaiseLoadDataBehavior();
		}
	}

	protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
	{
		base.OnPropertyChanged(propertyName);

		if (propertyName == nameof(Data))
		{
			// Автоматически задать заголовок страницы из данных.
			if (AutoSetPageTitle &&
				Data is IApiEntityWithTitle dataWithTitle)
			{
				this.Title = dataWithTitle.Title;
			}
		}
	}

	/// <inheritdoc />
	protected override Task OnPatientEventAsync(PatientEventMessageType type)
	{
		if (type is PatientEventMessageType.PatientDemoModeEnabled or PatientEventMessageType.PatientDemoModeDisabled)
		{
			RaiseLoadDataBehavior();
		}

		return Task.CompletedTask;
	}

	/// <inheritdoc />
	protected override Task OnUserEventAsync(UserEventMessageType type)
	{
		if (type is UserEventMessageType.UserSignedIn)
		{
			// Recorded here so the next appearance does not trigger a second load for the same
			// user.
			_lastUserId = UserService.User.Id;
			RaiseLoadDataBehavior();
		}

		return Task.CompletedTask;
	}

	protected override bool GetIsLoadingStatus()
	{
		// During pull-to-refresh the refresh indicator shows progress, so the loading status stays
		// false.
		return IsLoading && !IsRefreshing;
	}

	/// <summary>
	/// Загрузить данные.
	/// </summary>
	/// <param name="refresh">Перезагрузить данные с обновлением данных.</param>
	protected async Task LoadDataAsync(bool refresh)
	{
		// Guards against overlapping loads, but IsLoading is set later on the main thread, so two
		// calls close together can both pass.
		if (IsLoading)
		{
			// Уже выполняется.
			return;
		}

		MainThread.BeginInvokeOnMainThread(() =>
		{
			IsLoading = true;
			LoadDataStatus = LoadDataStatusName.Loading;
		});

		try
		{
			// ConfigureAwait(false) lets the rest run off the UI thread, which is why every
			// property update below is posted to the main thread.
			var data = await RetrieveDataAsync(refresh).ConfigureAwait(false);

			MainThread.BeginInvokeOnMainThread(() =>
			{
				Data = data;
				LoadDataStatus = LoadDataStatusName.Success;
			});
		}
		catch (Exception ex)
		{
			// Any failure, including cancellation, becomes the Fail status that shows the error
			// message; Data keeps its previous value.
			_logger.LogError(ex, nameof(LoadDataAsync));

			MainThread.BeginInvokeOnMainThread(() =>
			{
				LoadDataStatus = LoadDataStatusName.Fail;
			});
		}
		finally
		{
			// Both flags are cleared on success and failure so the refresh indicator always stops.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				IsLoading = false;
				IsRefreshing = false;
			});
		}
	}

	/// <summary>
	/// Получить данные.
	/// </summary>
	/// <param name="refresh">Перезагрузить данные с обновлением данных.</param>
	protected virtual Task<object> RetrieveDataAsync(bool refresh)
	{
		// Default provides no data, so a load ends in Success with Data null.
		return Task.FromResult<object>(null);
	}

	/// <summary>
	/// Обновить данные.
	/// </summary>
	protected virtual Task RefreshAsync()
	{
		return LoadDataAsync(true);
	}

	private void RaiseLoadDataBehavior()
	{
		// Without access nothing loads and _isLoadBehaviorFinished stays false, so the next
		// appearance tries again.
		if (IsAccessGranted)
		{
			if (LoadDataBehavior is LoadDataBehaviorName.LoadData ||
				LoadDataBehavior is LoadDataBehaviorName.LoadDataWithRefresh)
			{
				LoadDataCommand.Execute(LoadDataBehavior is LoadDataBehaviorName.LoadDataWithRefresh);
				// Set right after starting the command, not when loading finishes; a failed load
				// is not retried on appearance.
				_isLoadBehaviorFinished = true;
			}
		}
	}
}
