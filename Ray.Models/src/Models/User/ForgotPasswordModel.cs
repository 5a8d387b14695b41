/*
 * Carries the email for a forgot-password request.
 */
namespace Ray.Models.Models.User
{
	public class ForgotPasswordModel
	{
		public string Email { get; set; }
	}
}
