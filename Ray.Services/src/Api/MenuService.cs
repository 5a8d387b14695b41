/*
 * Fetches menu and header JSON models from configured URLs; either method returns null when the
 * request fails or the reply body is empty.
 */
using Ray.Common;
using Ray.Models.Models.Header;
using Ray.Models.Models.Menu;
using System;
using System.Web;

namespace Ray.Services.Api
{
    public class MenuService
    {
        public MenuModel GetByCategory(int id)
        {
            ParamService parameters = new ParamService();
            // The category id fills the placeholder in the GetMenu URL setting.
            parameters.Url = String.Format(AppSettings.GetMenu, id);
           return new Services().Get<MenuModel>(parameters);
        }

        public HeaderModel GetHeader()
        {
            ParamService parameters = new ParamService();
            parameters.Url = AppSettings.GetHeaderJson;
            return new Services().Get<HeaderModel>(parameters);
        }
    }
}
