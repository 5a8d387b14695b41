/*
 * Item view kinds for a list: featured item (0), loading row (1) and small item (2).
 */
namespace Ray.Models.Enums
{
    public enum ViewType
    {
        ViewTypeFeaturedItem = 0,
        ViewTypeLoading = 1,
        ViewTypeSmallItem = 2,
    }
}
