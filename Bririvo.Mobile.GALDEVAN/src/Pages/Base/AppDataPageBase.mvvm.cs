using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Diagnostics.Metrics;
using System.Windows.Input;
using Maui.BindableProperty.Generator.Core;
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
using Bririvo.Site.Api.Abstractions;
using Bririvo.Site.Api.Abstractions.Data;
using Bririvo.Services.Device.Mobile.GALDEVAN;
using ZXing;

namespace Bririvo.Mobile.GALDEVAN.Pages.Base;

public partial class AppDataPageBase
{
	#region Свойства, которые можно определить в MVVM.
	/// <summary>
	/// Состояние обновления.
	/// </summary>
	[AutoBindable(DefaultValue = "false")]
	private bool _isRefreshing;

	/// <summary>
	/// Признак каждый раз запускать обновление данных при появлении страницы.
	/// </summary>
	[AutoBindable(DefaultValue = "false")]
	private bool _refreshEnabled;

	/// <summary>
	/// True - автоматически задать заголовок страницы из данных <see cref="IApiEntityWithTitle.Title"/>.
	/// </summary>
	[AutoBindable(DefaultValue = "false")]
	private bool _autoSetPageTitle;

	/// <summary>
	/// Данные
	/// </summary>
	[AutoBindable]
	private object _data;

	/// <summary>
	/// Состояние.
	/// </summary>
	[AutoBindable(DefaultValue = "LoadDataStatusName.None")]
	private LoadDataStatusName _loadDataStatus;

	/// <summary>
	/// Команда для запуска загрузки данных.
	/// </summary>
	[AutoBindable]
	private ICommand _loadDataCommand;

	/// <summary>
	/// Команда для запуска обновления данных.
	/// </summary>
	[AutoBindable]
	private ICommand _refreshCommand;
	#endregion
}
