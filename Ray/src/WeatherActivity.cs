/*
 * Weather screen: shows the forecast of the saved default city first, then lists the available
 * cities, where a tap saves that city as default and shows its forecast. Every service call goes
 * through Load, which shows the loading view on the calling thread and runs the call off the main
 * thread; HideLoading runs after results are shown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ray.Helpers;
using Ray.Models.Enums;
using Ray.Services.Api;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WeatherActivity : BaseActivity
    {
        LinearLayout layCities, layForecast;
        TextView txtCity;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_weather);
            SetupActionbar(true, GetString(Resource.String.weather_title));
            AnalyticsHelper.TrackScreen(this, "Clima");

            layCities = FindViewById<LinearLayout>(Resource.Id.layCities);
            layForecast = FindViewById<LinearLayout>(Resource.Id.layForecast);
            txtCity = FindViewById<TextView>(Resource.Id.txtCity);

            var defaultCity = sharedPreferences.GetKey<string>(SharedPreferencesKey.DefaultCity.ToString());
            // With no saved city no forecast is fetched; the city list loads only after any
            // default forecast has been shown.
            if (!string.IsNullOrEmpty(defaultCity))
                await ShowForecast(defaultCity);

            var cities = await Load(() => new WeatherService().GetCities());
            // A null city list lists nothing.
            foreach (var city in cities ?? new List<string>())
            {
                var txtCityItem = new TextView(this);
                txtCityItem.TextSize = 18;
                txtCityItem.Text = city;
                txtCityItem.SetTypeface(RobotoRegular, Android.Graphics.TypefaceStyle.Normal);
                txtCityItem.Click += async delegate
                {
                    // Saved before fetching, so the choice persists even if the forecast request
                    // fails.
                    sharedPreferences.SaveKey(SharedPreferencesKey.DefaultCity.ToString(), city);
                    await ShowForecast(city);
                };
                layCities.AddView(txtCityItem);
            }
            HideLoading();
        }

        async Task ShowForecast(string city)
        {
            var forecast = await Load(() => new WeatherService().GetByCity(city));
            txtCity.Text = string.Format(GetString(Resource.String.weather_city), city);
            txtCity.Visibility = ViewStates.Visible;
            // Clearing first makes each tap replace the previous forecast instead of appending to
            // it.
            layForecast.RemoveAllViews();
            if (forecast == null || forecast.Count == 0)
                AddLine(GetString(Resource.String.weather_no_data));
            else
                foreach (var day in forecast)
                    AddLine(string.Format(GetString(Resource.String.weather_line), day.Date, day.Description, day.MinTemp, day.MaxTemp));
            HideLoading();
        }

        void AddLine(string text)
        {
            var txtDay = new TextView(this);
            txtDay.TextSize = 16;
            txtDay.Text = text;
            layForecast.AddView(txtDay);
        }

        Task<T> Load<T>(System.Func<T> call)
        {
            ShowLoading(false);
            return Task.Run(call);
        }
    }
}
