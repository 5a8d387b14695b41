/*
 * Generic wrapper: a typed data payload plus an untyped pagination object.
 */
namespace Ray.Models.Models.Api
{
	public class CmsResponseModel<T>
	{
		public T data { get; set; }

		public object pagination { get; set; }
	}
}
