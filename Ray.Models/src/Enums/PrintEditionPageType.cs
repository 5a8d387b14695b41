/*
 * Marks a printed edition page as a normal page or the cover.
 */
namespace Ray.Models.Enums
{
	public enum PrintEditionPageType
	{
		Page = 0,
		Cover = 1
	}
}
