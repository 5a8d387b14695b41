/*
 * Carries the email and Facebook id for an external login.
 */
namespace Ray.Models.Models.User
{
	public class ExternalLoginModel
	{
		public string Email { get; set; }

		public string FacebookId { get; set; }
	}
}
