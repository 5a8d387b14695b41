/*
 * Holds an HTTP call's raw result text, status code and success flag.
 */
using System.Net;

namespace Ray.Models.Models.Api
{
	public class ApiResponseModel
	{
		public string Result { get; set; }

		public HttpStatusCode StatusCode { get; set; }

		public bool Success { get; set; }
	}
}
