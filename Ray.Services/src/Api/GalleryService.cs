/*
 * Fetches gallery documents from Solr through the inherited GetAllSolr.
 */
using Ray.Common;
using Ray.Models.Models.Gallery;
using Ray.Services.Api;

namespace Ray.Services.Api
{
    public class GalleryService : ApiService<GalleryModel>
    {
    }
}
