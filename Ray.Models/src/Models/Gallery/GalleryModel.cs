/*
 * Holds a media gallery's metadata together with several per-gallery lists: URLs, descriptions,
 * titles, size paths, media ids and discriminators.
 */
using System.Collections.Generic;

namespace Ray.Models.Models.Gallery
{
    public class GalleryModel
    {
        /// <summary>
        /// Only MediaSizesPaths and Discriminator start as empty lists; textSearch, MediaUrls,
        /// Description, Title and MediaGalleryId stay null until assigned, so callers must
        /// null-check those.
        /// </summary>
        public GalleryModel()
	    {
            MediaSizesPaths = new List<string>();
            Discriminator = new List<string>();
	    }

        public string CreationDate { get; set; }

        public bool IsEnabled { get; set; }

        public string LastModificationDate { get; set; }

        public int Id { get; set; }

        public string LastModificationUser { get; set; }

        public string CreationUser { get; set; }

        public string Name { get; set; }

        public List<string> textSearch { get; set; }

        public List<string> MediaUrls { get; set; }

        public List<string> Description { get; set; }

        public List<string> MediaSizesPaths { get; set; }

        public List<string> Title { get; set; }

        public List<int> MediaGalleryId { get; set; }

        public List<string> Discriminator { get; set; }

		public long _version_ { get; set; }
    }
}
