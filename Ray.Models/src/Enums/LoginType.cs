/*
 * Distinguishes a common login (0) from a Facebook login (1).
 */
namespace Ray.Models.Enums
{
	public enum LoginType
	{
		Common = 0,
		Facebook = 1
	}
}
