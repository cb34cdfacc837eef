/*
 * Loads this page's data for the selected patient data category. After base initialization, it
 * fetches the first record matching the category's Id into InternalData. Only when that record
 * exists does it load items within the category's TakeDate to EndDate range. Finally, it calls
 * Update on each loaded item, using the same context throughout.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Linq;
using Bririvo.Mobile.GALDEVAN.Abstractions.Controls;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Patients.Abstractions.Models;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PatientDataCategoryDetailsPage : AppDetailsPage, IQueryAttributable
{								
	[ObservableProperty] PatientDataCategory? _patientDataCategory;
	[ObservableProperty] PatientDataItem? _currentData;
	[ObservableProperty] PatientDataFolder? _parentDataFolder;
	[ObservableProperty] TimeSpan _animationDuration = TimeSpan.FromMilliseconds(250);
	object? pendingMessage;

	ObservableCollection<ParameterGroup>? _values;
	TaskCompletionSource<bool>? _completionSource;
	CancellationTokenSource? _cancelationSource;

	object? _initializingTokenPageViewContext;
	public override async Task InitializingPageAsync(object? tokenPageViewContext = null)
	{
		// Falls back to the page itself when no context is passed, so every later call gets the
		// same non-null context.
		_initializingTokenPageViewContext= tokenPageViewContext != null ? tokenPageViewContext : this;
		await base.InitializingPageAsync(_initializingTokenPageViewContext);

		InternalData= await ContextData
			.LoadDataTemplate()
			.Parameters_GetBreefList(_initializingTokenPageViewContext)
			.OnEntity(PatientDataCategory?.Id)
			.LoadExecuteFirstOrDefaultAsync(_initializingTokenPageViewContext);

		// Skips the item load when no record was found; PatientDataCategory is dereferenced with !
		// here, so it must be set before this runs.
		if (InternalData != null)
			await InternalData
				.LoadData()
				.Items_GetSutableData(_initializingTokenPageViewContext)
				.ByDateRange(PatientDataCategory!.TakeDate, PatientDataCategory!.EndDate)
				.LoadExecuteAsync(_initializingTokenPageViewContext);

		// The null-conditional chain makes this a no-op if any level is null; ToList builds a List
		// so ForEach can run over the items.
		InternalData?.Data?.Items?.ToList().ForEach(p => p.Update(_initializingTokenPageViewContext));
	}
}
