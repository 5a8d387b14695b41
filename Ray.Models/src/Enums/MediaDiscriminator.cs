/*
 * Media kinds; the lowercase names make ToString yield "video" and "image".
 */
namespace Ray.Models.Enums
{
    public enum MediaDiscriminator
    {
        video = 1,
        image = 2
    }
}
