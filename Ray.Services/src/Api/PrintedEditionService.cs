/*
 * Fetches printed edition documents from Solr through the inherited GetAllSolr.
 */
using Ray.Models.Models.PrintEdition;

namespace Ray.Services.Api
{
    public class PrintedEditionService : ApiService<PrintEditionModel>
    {

    }
}
