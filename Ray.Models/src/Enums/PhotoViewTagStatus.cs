/*
 * Photo view states numbered 1 and 2: toolbar showing or hiding.
 */
namespace Ray.Models.Enums
{
	public enum PhotoViewTagStatus
	{
		ShowingToolbar = 1,
		HidingToolbar = 2
	}
}
