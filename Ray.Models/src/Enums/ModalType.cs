/*
 * Modal button layouts, from OK/Cancel to OK with an action.
 */
namespace Ray.Models.Enums
{
	public enum ModalType
	{
		OkCancel = 0,
		OkTryAgain = 1,
		OkOnly = 2,
		OkOnlyWithAction = 3
	}
}
