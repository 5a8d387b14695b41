/*
 * Names ten extras numbered 1 to 10, covering news, page, video, Wi-Fi and radio values.
 */
namespace Ray.Models.Enums
{
    public enum Extras
    {
        /// <summary>
        /// Values start at 1, so the default 0 matches no member.
        /// </summary>
        NewsCategoryId = 1,
        NewsCategoryName = 2,
        NewsId = 3,
        PageNumber = 4,
        NewsDetailType = 5,
        NewsCoverImageUrl = 6,
        NotificationType = 7,
        VideoUrl = 8,
        WifiRequired = 9,
		IsRadio = 10
    }
}
