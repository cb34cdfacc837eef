/*
 * Shows an agreement checkbox whose wording, document links and unchecked-state message are loaded
 * from settings chosen by Type. The control starts hidden. EnableAsync caches the settings that
 * GetSettingIds lists for the current Type, reads the text and message for that Type, and then, on
 * the main thread, sets Text, fills Links and shows the control. Tapping the text toggles
 * IsChecked, and tapping a link opens the document behind that link's setting id through the
 * device service. IsValid reports a failure with the loaded message only while the control is
 * visible, required and unchecked.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.ApplicationModel;
using Bririvo.Common;
using Bririvo.Common.Mobile;
using Bririvo.Services.Device.Mobile.GALDEVAN;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Settings.Mobile.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class CheckAgreement : ContentView
{
	/// <summary>
	/// Each item is passed as the parameter of LinkCommand. EnableAsync clears and refills the
	/// collection through queued main-thread actions.
	/// </summary>
	public ObservableRangeCollection<CheckAgreementLink> Links { get; } = new ObservableRangeCollection<CheckAgreementLink>();

	[AutoBindable(DefaultBindingMode = "OneWay")]
	private CheckAgreementType _type;

	[AutoBindable( DefaultBindingMode = "OneWay" )]
	private string _text;

	/// <summary>
	/// Because this defaults to true, a visible unchecked control fails IsValid unless the page
	/// sets IsRequired to false.
	/// </summary>
	[AutoBindable( DefaultBindingMode = "OneWay", DefaultValue = true )]
	private bool _isRequired;

	[AutoBindable( DefaultBindingMode = "OneWay" )]
	private bool _isChecked;

	[AutoBindable( DefaultBindingMode = "OneWay" )]
	private ICommand _textTappedCommand;

	[AutoBindable( DefaultBindingMode = "OneWay" )]
	private ICommand _linkCommand;

	/// <summary>
	/// Set by EnableAsync for the current Type and returned by IsValid on failure. It stays null
	/// until EnableAsync has run.
	/// </summary>
	private string _validationMessage;
	
	private IDeviceService _deviceService;
	private ISettingService _settingService;

	public CheckAgreement()
	{
		InitializeComponent();

		// The control stays hidden until EnableAsync finishes, so IsValid passes before then.
		IsVisible = false;

		_deviceService = App.Current.Services.GetService<IDeviceService>();
		_settingService = App.Current.Services.GetService<ISettingService>();
		
		TextTappedCommand = new Command( () =>
		{
			IsChecked = !IsChecked;
		} );

		// The parameter must be a CheckAgreementLink, or the cast throws. Only its SettingId is
		// used to open the document.
		LinkCommand = new Command( async ( obj ) =>
		{
			var documentLink = (CheckAgreementLink)obj;
			await _deviceService.OpenDocumentAsync( documentLink.SettingId, _settingService ).ConfigureAwait( false );
		} );
	}

	public async Task EnableAsync( )
	{
		// Clearing first means a second EnableAsync call replaces the earlier links instead of
		// appending to them.
		MainThread.BeginInvokeOnMainThread( Links.Clear );

		string text = null;
		List<CheckAgreementLink> links = new List<CheckAgreementLink>();
		
		// The ids cached here must match the ids the switch below reads. GetSettingIds and this
		// switch have to be kept in step when a Type is added.
		await _settingService.EnsureSettingsCachedAsync( GetSettingIds().ToArray() );
		
		// For a Type with no case here, text stays null, no links are added, and
		// _validationMessage keeps whatever it held before. The control is still made visible.
		switch( Type )
		{
			case CheckAgreementType.AppointmentMemo :
				text = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_Appointment ).ConfigureAwait( false );

				links.Add( new CheckAgreementLink
				{
					Text = "Памятка о записи",
					SettingId = DataConstants.Settings.Documents_AppointmentMemoUrl
				} );

				_validationMessage = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_AppointmentUnchecked ).ConfigureAwait( false );
				break;
			case CheckAgreementType.PersonalData :
				text = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_PersonalData ).ConfigureAwait( false );

				links.Add( new CheckAgreementLink
				{
					Text = "Политика обработки ПД",
					SettingId = DataConstants.Settings.Documents_PersonalDataPolicyUrl
				} );

				links.Add( new CheckAgreementLink
				{
					Text = "Бланк согласия",
					SettingId = DataConstants.Settings.Documents_PersonalDataFormUrl
				} );

				_validationMessage = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_PersonalDataUnchecked ).ConfigureAwait( false );
				break;
			case CheckAgreementType.OnlineQuestions :
				text = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_OnlineQuestions ).ConfigureAwait( false );

				links.Add( new CheckAgreementLink
				{
					Text = "Условия и правила",
					SettingId = DataConstants.Settings.Documents_OnlineQuestionsRulesUrl
				} );

				_validationMessage = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_OnlineQuestionsUnchecked ).ConfigureAwait( false );
				break;
			case CheckAgreementType.NoCovid :
				text = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_NoCovid ).ConfigureAwait( false );
				_validationMessage = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_NoCovidUnchecked );
				break;
			case CheckAgreementType.HospitalPrepay :
				text = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_HospitalPrepay ).ConfigureAwait( false );

				links.Add( new CheckAgreementLink
				{
					Text = "Договор",
					SettingId = DataConstants.Settings.Documents_PaidServicesContractUrl
				} );

				links.Add( new CheckAgreementLink
				{
					Text = "Соглашение",
					SettingId = DataConstants.Settings.Documents_HospitalPrepayAgreementUrl
				} );

				_validationMessage = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_HospitalPrepayUnchecked ).ConfigureAwait( false );
				break;
			case CheckAgreementType.CarPass :
				text = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_CarPass ).ConfigureAwait( false );

				links.Add( new CheckAgreementLink
				{
					Text = "Условия и правила",
					SettingId = DataConstants.Settings.Documents_CarPassRulesUrl
				} );

				_validationMessage = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_CarPassUnchecked ).ConfigureAwait( false );
				break;
			case CheckAgreementType.DMS :
				text = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_Dms ).ConfigureAwait( false );
				_validationMessage = await _settingService.GetSettingAsync<string>( DataConstants.Settings.Agreements_DmsUnchecked ).ConfigureAwait( false );
				break;
		}

		// The awaits above use ConfigureAwait(false), so they can resume off the main thread. The
		// bindable properties and Links are therefore set in one queued main-thread action. For
		// example, PersonalData adds two links, while NoCovid and DMS add none and skip AddRange.
		MainThread.BeginInvokeOnMainThread( () =>
		{
			Text = text;

			if( links.Any() )
			{
				Links.AddRange( links, NotifyCollectionChangedAction.Add );
			}

			IsVisible = true;
		} );
	}

	/// <summary>
	/// Only visibility changes; Text and Links keep their values. IsValid passes while the control
	/// is hidden.
	/// </summary>
	public void Disable() => IsVisible = false;

	public bool IsValid( out string validationMessage )
	{
		// The check passes if any one of these holds. For example, visible, required and unchecked
		// fails with _validationMessage, while a visible but optional control passes even when
		// unchecked.
		if( !IsVisible || !IsRequired || IsChecked )
		{
			validationMessage = null;
			return true;
		}
		else
		{
			validationMessage = _validationMessage;
			return false;
		}
	}
	
	/// <summary>
	/// Returns the agreement-text id and the unchecked-message id for the current Type, or an empty
	/// list for a Type with no case. Link document ids are not included; they are read when a link
	/// is tapped.
	/// </summary>
	public List<Guid> GetSettingIds( )
	{
		var settingIds = new List<Guid>();
		
		switch( Type ) 
		{
			case CheckAgreementType.AppointmentMemo:
				settingIds.Add( DataConstants.Settings.Agreements_Appointment );
				settingIds.Add( DataConstants.Settings.Agreements_AppointmentUnchecked );
				break;
			case CheckAgreementType.PersonalData:
				settingIds.Add( DataConstants.Settings.Agreements_PersonalData );
				settingIds.Add( DataConstants.Settings.Agreements_PersonalDataUnchecked );
				break;
			case CheckAgreementType.OnlineQuestions:
				settingIds.Add( DataConstants.Settings.Agreements_OnlineQuestions );
				settingIds.Add( DataConstants.Settings.Agreements_OnlineQuestionsUnchecked );
				break;
			case CheckAgreementType.NoCovid:
				settingIds.Add( DataConstants.Settings.Agreements_NoCovid );
				settingIds.Add( DataConstants.Settings.Agreements_NoCovidUnchecked );
				break;
			case CheckAgreementType.HospitalPrepay:
				settingIds.Add( DataConstants.Settings.Agreements_HospitalPrepay );
				settingIds.Add( DataConstants.Settings.Agreements_HospitalPrepayUnchecked );
				break;
			case CheckAgreementType.CarPass:
				settingIds.Add( DataConstants.Settings.Agreements_CarPass );
				settingIds.Add( DataConstants.Settings.Agreements_CarPassUnchecked );
				break;
			case CheckAgreementType.DMS:
				settingIds.Add( DataConstants.Settings.Agreements_Dms );
				settingIds.Add( DataConstants.Settings.Agreements_DmsUnchecked );
				break;
		}
		
		return settingIds;
	}
}
