/*
 * Ties a user and app id to a list of topic names.
 */
using System.Collections.Generic;

namespace Ray.Models.Models.Notifications
{
	public class SegmentModel
	{
		public string UserId { get; set; }

		public string AppId { get; set; }

		public List<string> Topics { get; set; }
	}
}
