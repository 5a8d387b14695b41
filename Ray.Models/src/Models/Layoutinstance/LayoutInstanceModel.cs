/*
 * Describes a layout node: id, description, enabled flag, and asset ids kept as a single string.
 */
namespace Ray.Models.Models.Layoutinstance
{
	public class LayoutInstanceModel
	{
		public int NodeId { get; set; }

		public string NodeDescription { get; set; }

		public bool NodeIsEnabled { get; set; }

		public string Description { get; set; }

		public string AssetIds { get; set; }
	}
}
