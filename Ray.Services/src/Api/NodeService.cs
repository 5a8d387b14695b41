/*
 * Fetches node documents from Solr through the inherited GetAllSolr method.
 */
using Ray.Common;
using Ray.Models.Models.Node;
using Ray.Models.Models.Solr;
using System.Web;

namespace Ray.Services.Api
{
    public class NodeService : ApiService<NodeModel>
    {
    }
}
