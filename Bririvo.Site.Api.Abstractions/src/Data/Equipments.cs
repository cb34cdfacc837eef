/*
 * Declares the request and response shapes for the equipment endpoints of the site API. Each outer
 * class groups one endpoint. Its nested ClientRequest passes a fixed path and HTTP POST to
 * ClientRequestBase and adds the id to send. Its nested Result is the shape the reply is read
 * into. Every list lookup returns EquipmentItem entries, the details call returns one
 * EquipmentItem extended with gallery and count fields, and the sections call returns
 * EquipmentSectionItem entries.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Equipments
{
	public class GetEquipmentDetails
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Equipments/GetEquipmentDetails", HttpMethod.Post)
			{
			}

			public int EquipmentId { get; set; }
		}
		
		/// <summary>
		/// Because it derives from EquipmentItem, a details result can be used wherever a list item
		/// is expected.
		/// </summary>
		public class Result : EquipmentItem, IApiEntityWithImageGallery
		{
			/// <summary>
			/// Nullable, so a details result can carry no gallery at all.
			/// </summary>
			public Guid? ImageGalleryId { get; set; }
			public int DiagnosticCount { get; set; }
			public int OperationCount { get; set; }
			public int TherapyCount { get; set; }
		}
	}
	
	public class GetEquipments
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Equipments/GetEquipments", HttpMethod.Post)
			{
			}
		}

		/// <summary>
		/// The reply body is read as a plain list of items, with no wrapper object around it.
		/// </summary>
		public class Result : List<EquipmentItem>
		{
		}
	}
	
	public class GetEquipmentsByDepartment
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Equipments/GetEquipmentsByDepartment", HttpMethod.Post)
			{
			}
			public int DepartmentId { get; set; }
		}

		public class Result : List<EquipmentItem>
		{
		}
	}
	
	public class GetEquipmentsByDiagnostic
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Equipments/GetEquipmentsByDiagnostic", HttpMethod.Post)
			{
			}
			public int DiagnosticId { get; set; }
		}

		public class Result : List<EquipmentItem>
		{
		}
	}

	public class GetEquipmentsByOperation
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Equipments/GetEquipmentsByOperation", HttpMethod.Post)
			{
			}
			public int OperationId { get; set; }
		}

		public class Result : List<EquipmentItem>
		{
		}
	}

	public class GetEquipmentsByTherapy
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Equipments/GetEquipmentsByTherapy", HttpMethod.Post)
			{
			}
			public int TherapyId { get; set; }
		}
		public class Result : List<EquipmentItem>
		{
		}
	}

	public class EquipmentItem: IApiEntityWithImage, IApiEntityWithTitle
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public Uri ImageUrl { get; set; }
		public int SectionId { get; set; }
		public int DepartmentId { get; set; }
		
		/// <summary>
		/// These are explicit implementations: Title reads from Name and Subtitle is always null.
		/// Both can be reached only through an IApiEntityWithTitle reference, not as public members
		/// of EquipmentItem.
		/// </summary>
		string IApiEntityWithTitle.Title => Name;
		string IApiEntityWithTitle.Subtitle => null;
	}

	public class GetEquipmentSectionsByDepartment
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Equipments/GetEquipmentSectionsByDepartment", HttpMethod.Post)
			{
			}
			public int DepartmentId { get; set; }
		}
		public class Result : List<EquipmentSectionItem>
		{
		}
	}

	/// <summary>
	/// Adds nothing to CategoryItemBase; the separate type only gives the sections result its own
	/// element type.
	/// </summary>
	public class EquipmentSectionItem : CategoryItemBase
	{
		
	}
}
