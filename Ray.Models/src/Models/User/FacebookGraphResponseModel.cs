/*
 * Holds the id, name and email read from Facebook Graph.
 */
namespace Ray.Models.Models.User
{
	public class FacebookGraphResponseModel
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string Email { get; set; }
	}
}
