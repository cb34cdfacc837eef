/*
 * Fetches the images of one gallery, identified by Guid, with a refresh flag.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Images;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IImages
{
	Task<MethodResult<GetImagesByGallery.Result>> GetImagesByGallery(Guid galleryId, bool refresh);
}
