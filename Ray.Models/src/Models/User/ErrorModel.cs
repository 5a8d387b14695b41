/*
 * Holds an error code and its description.
 */
namespace Ray.Models.Models.User
{
	public class ErrorModel
	{
		public string Error { get; set; }

		public string Error_description { get; set; }
	}
}
