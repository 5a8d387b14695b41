/*
 * Registration outcome: a message, model-state errors, and a local error flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ray.Models.Models.User
{
	public class RegisterResult
	{
		/// <summary>
		/// JsonIgnore keeps Error out of JSON in both directions, so only code sets it.
		/// </summary>
		[JsonIgnore]
		public bool Error { get; set; }

		[JsonProperty("Message")]
		public string Message { get; set; }

		[JsonProperty("ModelState")]
		public ModelState ModelState { get; set; }
	}

	public class ModelState
	{
		[JsonProperty("Model")]
		public List<string> Model { get; set; }
	}
}
