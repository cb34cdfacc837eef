/*
 * Declares the car pass requests: listing the active passes for a phone number, and creating or
 * updating one pass. Both pass a third argument, true, to ClientRequestBase, which the other
 * requests in these files leave out.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using Bririvo.Common;
using Bririvo.Services.Passes.Abstractions;
using Bririvo.Site.Api.Abstractions.Data.Base;
using Newtonsoft.Json;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Passes
{
	public class GetActiveCarPasses
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Passes/GetActiveCarPasses", HttpMethod.Post, true)
			{
			}
			/// <summary>
			/// The phone is written and read through PhoneNumberJsonConverter instead of the
			/// default PhoneNumber handling.
			/// </summary>
			[JsonConverter(typeof(PhoneNumberJsonConverter))]
			public PhoneNumber Phone { get; set; }
		}
		
		public class Result : List<CarPass>
		{
		}
	}

	public class CreateOrUpdateCarPass
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Passes/CreateOrUpdateCarPass", HttpMethod.Post, true)
			{
			}

			/// <summary>
			/// Nullable, so the request can be sent with no pass id.
			/// </summary>
			public Guid? PassId { get; set; }
			[JsonConverter(typeof(PhoneNumberJsonConverter))]
			public PhoneNumber Phone { get; set; }
			public DateTime Date { get; set; }
			public string CarModel { get; set; }
			public string CarNumber { get; set; }
		}
	}
}
