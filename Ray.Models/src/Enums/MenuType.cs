/*
 * Menu placements numbered 1 to 3: header, footer and sidebar.
 */
namespace Ray.Models.Enums
{
	public enum MenuType
	{
		Header = 1,
		Footer = 2,
		Sidebar = 3
	}
}
