/*
 * Generic base for Solr fetches: subclasses fix T, and GetAllSolr returns the parsed response, or
 * null on failure.
 */
using Ray.Models.Models.Solr;
using Ray.Services.Interfaces;
using System.Web;

namespace Ray.Services.Api
{
    public class ApiService<T>
    {
        public SolrResponse<T> GetAllSolr(ParamService parameters)
        {
            IServices services = new Services();
            return services.Get<SolrResponse<T>>(parameters);
        }
    }
}
