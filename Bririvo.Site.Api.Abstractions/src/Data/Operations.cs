/*
 * Declares the operation endpoints: one details call, an unfiltered list, and list calls that each
 * filter operations by a single id of another entity (article, department, department section,
 * disease, employee, equipment or video). Every ClientRequest fixes its path and POST through
 * ClientRequestBase and adds only that id. Every list Result is a list of OperationItem.
 */
using System.Net.Http;
using System.Collections.Generic;
using Newtonsoft.Json;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Operations
{
	public class GetOperationDetails
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Operations/GetOperationDetails", HttpMethod.Post)
			{
			}

			public int OperationId { get; set; }
		}

		/// <summary>
		/// The shared detail fields come from MethodDetailsItemBase; this result only adds the
		/// employee count.
		/// </summary>
		public class Result : MethodDetailsItemBase
		{
			public int EmployeeCount { get; set; }
		}
	}

	public class GetOperations
	{
		/// <summary>
		/// Sends no filter beyond whatever ClientRequestBase itself carries.
		/// </summary>
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Operations/GetOperations", HttpMethod.Post)
			{
			}
		}

		public class Result : List<OperationItem>
		{
		}
	}
	
	public class GetOperationsByArticle
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Operations/GetOperationsByArticle", HttpMethod.Post)
			{
			}
			public int ArticleId { get; set; }
		}
		
		public class Result : List<OperationItem>
		{
		}
	}
	
	public class GetOperationsByDepartment
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Operations/GetOperationsByDepartment", HttpMethod.Post)
			{
			}
			public int DepartmentId { get; set; }
		}
		
		public class Result : List<OperationItem>
		{
		}
	}
	
	public class GetOperationsByDepartmentSection
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Operations/GetOperationsByDepartmentSection", HttpMethod.Post)
			{
			}
			/// <summary>
			/// Filters by a department section rather than by a whole department, unlike
			/// GetOperationsByDepartment.
			/// </summary>
			public int SectionId { get; set; }
		}
		
		public class Result : List<OperationItem>
		{
		}
	}
	

	public class GetOperationsByDisease
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Operations/GetOperationsByDisease", HttpMethod.Post)
			{
			}
			public int DiseaseId { get; set; }
		}
		
		public class Result : List<OperationItem>
		{
		}
	}
	
	public class GetOperationsByEmployee
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Operations/GetOperationsByEmployee", HttpMethod.Post)
			{
			}
			public int EmployeeId { get; set; }
		}
		
		public class Result : List<OperationItem>
		{
		}
	}
	
	public class GetOperationsByEquipment
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Operations/GetOperationsByEquipment", HttpMethod.Post)
			{
			}
			public int EquipmentId { get; set; }
		}
		
		public class Result : List<OperationItem>
		{
		}
	}
	
	public class GetOperationsByVideo
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Operations/GetOperationsByVideo", HttpMethod.Post)
			{
			}
			public int VideoId { get; set; }
		}
		
		public class Result : List<OperationItem>
		{
		}
	}
	

	/// <summary>
	/// Adds nothing to MethodItemBase; the separate type only gives the list results their own
	/// element type.
	/// </summary>
	public class OperationItem : MethodItemBase
	{
	}
}
