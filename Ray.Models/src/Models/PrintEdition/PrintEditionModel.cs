using System;

namespace Ray.Models.Models.PrintEdition
{
	/// <summary>
	/// Describes a print edition record with its dates, node, identifier, edition, and a structure
	/// kept as a raw string.
	/// </summary>
	public class PrintEditionModel
	{
		public DateTime CreationDate { get; set; }
		public string Identifier { get; set; }
		public DateTime MigrationDate { get; set; }
		public int NodeId { get; set; }
		public DateTime LastModificationDate { get; set; }
		public int Id { get; set; }
		public string Structure { get; set; }
		public string Edition { get; set; }
	}
}
