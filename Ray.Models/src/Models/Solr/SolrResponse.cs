/*
 * Mirrors a Solr JSON reply: a header with status, timing and query params, and a response holding
 * the hit count, start offset and typed docs array.
 */
namespace Ray.Models.Models.Solr
{
	public class SolrResponse<T>
	{
		public ResponseHeader responseHeader { get; set; }

		public Response<T> response { get; set; }
	}

	public class ResponseHeader
	{
		public int status { get; set; }

		public int QTime { get; set; }

		/// <summary>
		/// The @ prefix lets the C# keyword params serve as the property name that matches the JSON
		/// key.
		/// </summary>
		public Params @params { get; set; }
	}

	public class Params
	{
		public string q { get; set; }

		public string wt { get; set; }
	}

	public class Response<T>
	{
		public int numFound { get; set; }

		public int start { get; set; }

		public T[] docs { get; set; }
	}
}
