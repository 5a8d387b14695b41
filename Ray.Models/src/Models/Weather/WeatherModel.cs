/*
 * One forecast day; WeatherActivity formats Date, Description, MinTemp and MaxTemp into one line
 * of text.
 */
namespace Ray.Models.Models.Weather
{
	public class WeatherModel
	{
		public string City { get; set; }

		public string Date { get; set; }

		public string Description { get; set; }

		public string Icon { get; set; }

		public int MaxTemp { get; set; }

		public int MinTemp { get; set; }
	}
}
