/*
 * HTTP contract implemented by Services: JSON GET, form-encoded POST and PUT, and a JSON POST that
 * reports only success.
 */
using Ray.Models.Models.Api;
using System.Collections.Specialized;

namespace Ray.Services.Interfaces
{
    public interface IServices
    {
        T Get<T>(ParamService parameters);
        T Post<T>(ParamService param, NameValueCollection data);
        ApiResponseModel Put(ParamService param, NameValueCollection data);

        bool PostJson(ParamService param, string json);
    }
}
