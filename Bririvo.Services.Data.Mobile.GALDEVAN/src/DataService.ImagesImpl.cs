/*
 * Provides image lookup by gallery by putting a Guid into a GetImagesByGallery request and passing
 * it to DataService's shared GetDataAsync with a three-hour span.
 */
using System;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Images;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService
{
    public class ImagesImpl(DataService dataService) : IImages
    {
        private DataService _dataService = dataService;

        /// <summary>
        /// The gallery Guid is passed untouched, so Guid.Empty is forwarded like any other id;
        /// refresh goes in the middle flag, and both other flags are false.
        /// </summary>
        public async Task<MethodResult<GetImagesByGallery.Result>> GetImagesByGallery(Guid galleryId,
            bool refresh)
        {
            return await _dataService.GetDataAsync<GetImagesByGallery.ClientRequest,
                MethodResult<GetImagesByGallery.Result>>(
                new GetImagesByGallery.ClientRequest { GalleryId = galleryId },
                TimeSpan.FromHours(3),
                false,
                refresh,
                false).ConfigureAwait(false);
        }
    }
}
