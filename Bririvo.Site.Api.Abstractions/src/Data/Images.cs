/*
 * Describes the image gallery lookup. The request sends a gallery Guid by POST to the images path,
 * and the reply is read as a list of items, each holding an image address and its description.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Images
{
	public class GetImagesByGallery
	{
		public class ClientRequest : ClientRequestBase
		{
			public ClientRequest() : base("/Images/GetImagesByGallery", HttpMethod.Post)
			{
			}

			public Guid GalleryId { get; set; }
		}
		
		public class Result : List<ImageGalleryItem>
		{
		}
	}

	public class ImageGalleryItem
	{
		public Uri ImageUrl { get; set; }
		public string Description { get; set; }
	}
}
