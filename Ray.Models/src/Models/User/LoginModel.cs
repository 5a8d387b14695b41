/*
 * Carries the email and password for a login.
 */
namespace Ray.Models.Models.User
{
	public class LoginModel
	{
		public string Email { get; set; }

		public string Password { get; set; }
	}
}
