/*
 * Defines requests and replies for inspection files: deleting a file by Guid, uploading files for
 * an inspection or for its act, and fetching a marked file. Upload replies echo the inspection,
 * plus the optional expert for the plain upload, and list one FileUploadResultItem per file.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data;

public class OmsExpert
{
	public class InspectionFileDelete
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/OmsExpert/InspectionFileDelete", HttpMethod.Post)
			{
			}
			
			/// <summary>
			/// Delete declares no Result, so only the request shape exists for it.
			/// </summary>
			public Guid FileId { get; set; }
		}
	}
	
	public class InspectionFileUpload
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/OmsExpert/InspectionFileUpload", HttpMethod.Post)
			{
			}
			
			public Guid InspectionId { get; set; }
			/// <summary>
			/// Optional here, unlike in InspectionFileMark where the expert Guid is required.
			/// </summary>
			public Guid? ExpertId { get; set; }
		}
		
		public class Result
		{
			public Guid InspectionId { get; set; }
			public Guid? ExpertId { get; set; }
			/// <summary>
			/// Starts as an empty list, so a new Result has no null Items until something assigns
			/// one.
			/// </summary>
			public List<FileUploadResultItem> Items { get; set; } = [];
		}
	}
	
	public class InspectionActFileUpload
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/OmsExpert/InspectionActFileUpload", HttpMethod.Post)
			{
			}
			
			public Guid InspectionId { get; set; }
		}
		
		public class Result
		{
			public Guid InspectionId { get; set; }
			public List<FileUploadResultItem> Items { get; set; } = [];
		}
	}
	
	public class InspectionFileMark
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/OmsExpert/InspectionFileMark", HttpMethod.Post)
			{
			}
			
			public Guid InspectionId { get; set; }
			public Guid ExpertId { get; set; }
		}
		
		public class Result
		{
			public Guid InspectionId { get; set; }
			public Guid ExpertId { get; set; }
			/// <summary>
			/// The marked file comes back whole as raw bytes together with its name, not as an
			/// address.
			/// </summary>
			public byte[] Data { get; set; }
			public string FileName { get; set; }
		}
	}
	
	public class FileUploadResultItem
	{
		/// <summary>
		/// Nullable, so an entry can describe a file that has no Id.
		/// </summary>
		public Guid? Id { get; set; }
		public string Name { get; set; }
		public long Size{ get; set; }
		public bool IsMarked { get; set; }
	}
}
