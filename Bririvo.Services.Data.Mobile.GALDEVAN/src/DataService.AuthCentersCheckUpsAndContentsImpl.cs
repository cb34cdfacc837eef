/*
 * Groups client data calls by area. Each nested class keeps the DataService given to its
 * constructor, and every method shown here is one GetDataAsync call: it builds the matching
 * ClientRequest from its arguments and returns that call's MethodResult. The classes share no
 * state beyond that DataService reference.
 */
using System;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
	{
	public partial class DataService : IDataService
		{
		public class AuthImpl : IAuth
			{
			/// <summary>
			/// Set only by the constructor and used by every call in this class; no null check is
			/// made on it.
			/// </summary>
			private DataService _dataService;

			public AuthImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			/// <summary>
			/// Passes the caller's object unchanged as the request's Data and calls the
			/// GetDataAsync overload that takes no time span and no refresh flag, unlike the other
			/// calls in this file.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Auth.GetJwt.Result>> GetJwt(object data) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Auth.GetJwt.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Auth.GetJwt.Result>>(new Site.Api.Abstractions.Data.Auth.GetJwt.ClientRequest { Data = data }, false).ConfigureAwait(false);

			}

		public class CentersImpl : ICenters
			{
			private DataService _dataService;

			public CentersImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			/// <summary>
			/// The only call here that passes a three-hour span, while the other calls with a span
			/// pass one hour; the request has no fields, and refresh is passed through unchanged.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Centers.GetCenters.Result>> GetCenters(bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Centers.GetCenters.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Centers.GetCenters.Result>>(new Site.Api.Abstractions.Data.Centers.GetCenters.ClientRequest { }, TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);

			}

		public class CheckUpsImpl : ICheckUps
			{
			private DataService _dataService;

			public CheckUpsImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			public async Task<MethodResult<Site.Api.Abstractions.Data.CheckUps.GetCheckUps.Result>> GetCheckUps(bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.CheckUps.GetCheckUps.ClientRequest, MethodResult<Site.Api.Abstractions.Data.CheckUps.GetCheckUps.Result>>(new Site.Api.Abstractions.Data.CheckUps.GetCheckUps.ClientRequest { }, TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);

			/// <summary>
			/// The check-up id goes into the request unchecked, so a zero or negative id reaches
			/// GetDataAsync as given.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.CheckUps.GetCheckUpDetails.Result>> GetCheckUpDetails(int checkUpId, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.CheckUps.GetCheckUpDetails.ClientRequest, MethodResult<Site.Api.Abstractions.Data.CheckUps.GetCheckUpDetails.Result>>(new Site.Api.Abstractions.Data.CheckUps.GetCheckUpDetails.ClientRequest { CheckUpId = checkUpId }, TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
			}

		public class ContentsImpl : IContents
			{
			private DataService _dataService;

			public ContentsImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			/// <summary>
			/// Follows the same pattern as GetCheckUpDetails, but keyed by a Guid that is passed on
			/// unchecked.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Contents.GetContentDetails.Result>> GetContentDetails(Guid contentId, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Contents.GetContentDetails.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Contents.GetContentDetails.Result>>(new Site.Api.Abstractions.Data.Contents.GetContentDetails.ClientRequest { ContentId = contentId }, TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);

			}

		public partial class DepartmentsImpl : IDepartments
			{
			private DataService _dataService;

			public DepartmentsImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			}
		}
	}
