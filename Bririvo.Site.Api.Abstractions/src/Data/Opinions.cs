/*
 * Declares the opinion endpoints: a details call keyed by opinion id, an unfiltered list, and list
 * calls that filter opinions by department, diagnostic, disease, employee, operation or therapy.
 * All list requests derive from OpinionListClientRequestBase, so they carry whatever
 * ClientPageRequestBase adds plus ChunkLength. The details request uses the plain
 * ClientRequestBase. List replies hold OpinionItem entries, and the details reply extends
 * OpinionItem with department and employee counts.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Bririvo.Site.Api.Abstractions.Data.Base;
using Newtonsoft.Json;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Opinions
{
	public class GetOpinionDetails
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Opinions/GetOpinionDetails", HttpMethod.Post)
			{
			}

			public int OpinionId { get; set; }
		}

		/// <summary>
		/// Because it derives from OpinionItem, a details result also has FullName.
		/// </summary>
		public class Result : OpinionItem
		{
			public int DepartmentCount { get; set; }
			public int EmployeeCount { get; set; }
		}
	}

	public class GetOpinions
	{
		/// <summary>
		/// The base supplies ChunkLength, so even the unfiltered list request has a field to set.
		/// </summary>
		public class ClientRequest : OpinionListClientRequestBase
		{
			public ClientRequest() : base("/Opinions/GetOpinions", HttpMethod.Post)
			{
			}
		}
		
		public class Result : List<OpinionItem>
		{
		}
	}
	
	public class GetOpinionsByDepartment
	{
		public class ClientRequest : OpinionListClientRequestBase
		{
			public ClientRequest() : base("/Opinions/GetOpinionsByDepartment", HttpMethod.Post)
			{
			}
			public int DepartmentId { get; set; }
		}
		
		public class Result : List<OpinionItem>
		{
		}
	}

	public class GetOpinionsByDiagnostic
	{
		public class ClientRequest : OpinionListClientRequestBase
		{
			public ClientRequest() : base("/Opinions/GetOpinionsByDiagnostic", HttpMethod.Post)
			{
			}
			public int DiagnosticId { get; set; }
		}
		
		public class Result : List<OpinionItem>
		{
		}
	}
	
	public class GetOpinionsByDisease
	{
		public class ClientRequest : OpinionListClientRequestBase
		{
			public ClientRequest() : base("/Opinions/GetOpinionsByDisease", HttpMethod.Post)
			{
			}
			public int DiseaseId { get; set; }
		}
		
		public class Result : List<OpinionItem>
		{
		}
	}
	
	public class GetOpinionsByEmployee
	{
		public class ClientRequest : OpinionListClientRequestBase
		{
			public ClientRequest() : base("/Opinions/GetOpinionsByEmployee", HttpMethod.Post)
			{
			}
			public int EmployeeId { get; set; }
		}
		
		public class Result : List<OpinionItem>
		{
		}
	}
	
	public class GetOpinionsByOperation
	{
		public class ClientRequest : OpinionListClientRequestBase
		{
			public ClientRequest() : base("/Opinions/GetOpinionsByOperation", HttpMethod.Post)
			{
			}
			public int OperationId { get; set; }
		}
		
		public class Result : List<OpinionItem>
		{
		}
	}
	
	public class GetOpinionsByTherapy
	{
		public class ClientRequest : OpinionListClientRequestBase
		{
			public ClientRequest() : base("/Opinions/GetOpinionsByTherapy", HttpMethod.Post)
			{
			}
			public int TherapyId { get; set; }
		}
		
		public class Result : List<OpinionItem>
		{
		}
	}
	
	/// <summary>
	/// Abstract, and it only forwards the endpoint and method to ClientPageRequestBase; it exists
	/// so every opinion list request shares ChunkLength.
	/// </summary>
	public abstract class OpinionListClientRequestBase: ClientPageRequestBase
	{
		public OpinionListClientRequestBase(string endpoint, HttpMethod method) : base(endpoint, method)
		{
		}

		/// <summary>
		/// Nullable, so a request may leave it unset.
		/// </summary>
		public int? ChunkLength { get; set; }
	}
	
	public class OpinionItem
	{
		public int Id { get; set; }
		public string Text { get; set; }
		public string FirstName { get; set; }
		public string MiddleName { get; set; }
		public DateTime Added { get; set; }
		
		/// <summary>
		/// JsonIgnore keeps this computed name out of JSON. Trim drops the joining space when a
		/// part is empty: FirstName "X" with MiddleName null gives "X " and then "X", and both null
		/// give " " and then "".
		/// </summary>
		[JsonIgnore]
		public string FullName => (FirstName + " " + MiddleName).Trim();
	}
}
