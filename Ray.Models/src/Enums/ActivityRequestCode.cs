/*
 * Request code 1001 identifies the pick-image-from-gallery activity request.
 */
namespace Ray.Models.Enums
{
	public enum ActivityRequestCode
	{
		PickImageFromGallery = 1001
	}
}
