/*
 * Selects which image size a news item returns: list or detail.
 */
namespace Ray.Models.Enums
{
	public enum ImageType
	{
		ListImage = 0,
		DetailImage = 1
	}
}
