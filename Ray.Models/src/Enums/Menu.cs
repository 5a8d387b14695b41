/*
 * Menu entries with fixed numbers; the values skip 2 between Logout and Weather.
 */
namespace Ray.Models.Enums
{
	public enum Menu
	{
		Login = 0,
		Logout = 1,
		Weather = 3,
		Preferences = 4,
		Live = 5,
		Home = 6
	}
}
