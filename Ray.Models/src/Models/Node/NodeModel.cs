/*
 * Holds a node's id, English title, description and diagrammable flag.
 */
namespace Ray.Models.Models.Node
{
	public class NodeModel
	{
		public int Id { get; set; }
		public string Title_en { get; set; }
		public string Description { get; set; }
		public bool IsDiagrammable { get; set; }
	}
}
