/*
 * Chooses the news list layout: normal section or printed edition.
 */
namespace Ray.Models.Enums
{
    public enum NewsListTemplate
    {
        NewsSection = 0,

        PrintedEdition = 1
    }
}
