/*
 * Holds a single settable access token string.
 */
namespace Ray.Models.Models.User
{
	public class LoginResultModel
	{
		public string Access_token { get; set; }
	}
}
