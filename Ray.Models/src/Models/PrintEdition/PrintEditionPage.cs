/*
 * PrintEditionPage groups one printed page's number, cover image, news items and page-or-cover
 * type; Structure pairs a path with a page number.
 */
using System.Collections.Generic;
using Ray.Models.Enums;
using Ray.Models.Models.News;

namespace Ray.Models.Models.PrintEdition
{
    public class PrintEditionPage
    {
        public int PageNumber { get; set; }

	    public string CoverImageUrl { get; set; }

        public List<NewsModel> News { get; set; }

        public PrintEditionPageType PrintEditionPageType { get; set; }
    }

	public class Structure
	{
		public string Path { get; set; }

		public int Page { get; set; }
	}
}
