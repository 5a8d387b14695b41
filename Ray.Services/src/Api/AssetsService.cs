/*
 * Fetches layout instance documents from Solr through the inherited GetAllSolr.
 */
using Ray.Models.Models.Layoutinstance;
using Ray.Services.Api;
using System.Web;

namespace Ray.Services.Api
{
    public class AssetsService : ApiService<LayoutInstanceModel>
    {
    }
}
