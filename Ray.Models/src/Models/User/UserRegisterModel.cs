/*
 * Adds password and confirmation fields to UserModel for registration.
 */
namespace Ray.Models.Models.User
{
	public class UserRegisterModel : UserModel
	{
		public string Password { get; set; }

		public string ConfirmPassword { get; set; }
	}
}
