/*
 * Fetches weather entries for a city and the list of allowed cities; both return null when the
 * request or the parse fails.
 */
using Ray.Common;
using Ray.Models.Models.Notifications;
using Ray.Models.Models.Weather;
using System;
using System.Collections.Generic;

namespace Ray.Services.Api
{
    public class WeatherService
    {
        public List<WeatherModel> GetByCity(string city)
        {
            ParamService parameters = new ParamService();
            // The city is inserted into the URL as given, without escaping.
            parameters.Url = String.Format(AppSettings.GetWeatherByCity, city);
            return new Services().Get<List<WeatherModel>>(parameters);
        }

        public List<string> GetCities()
        {
            ParamService parameters = new ParamService();
            parameters.Url = String.Format(AppSettings.GetAllowedCities);
            return new Services().Get<List<string>>(parameters);
        }
    }
}
