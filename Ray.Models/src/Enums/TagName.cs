/*
 * Tag identifiers; only NewsId exists, numbered 1.
 */
namespace Ray.Models.Enums
{
    public enum TagName
    {
		NewsId = 1,
    }
}
