/*
 * Fetches the theme model, whose Data.Structure holds a second JSON document, and deserializes
 * that into ThemesConfig to return its section colours.
 */
using Ray.Common;
using Ray.Models.Models.Theme;
using System.Collections.Generic;

namespace Ray.Services.Api
{
    public class ThemeService
    {
        public List<SectionsColor> GetAll()
        {
            Services services = new Services();
            ParamService parameters = new ParamService();
            parameters.Url = AppSettings.GetTheme;
            var result = services.Get<ThemeModel>(parameters);
            if (result?.Data?.Structure == null)
                return null;
            // Errors from this second parse are not caught here and reach the caller.
            var themesConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<ThemesConfig>(result.Data.Structure);
            return themesConfig?.SectionsColors;
        }
    }
}
