/*
 * Models a news article with image, author, gallery, print-edition and video data. NewsModel picks
 * an image URL from ImageSizesModel, whose getters turn relative paths into absolute URLs with the
 * AppSettings.ImageUrl template. NewsAdapterProperties configures list display, and
 * PrintEditionNewsModel links an article to a print edition page.
 */
using System;
using System.Collections.Generic;
using Ray.Common;
using Ray.Models.Enums;

namespace Ray.Models.Models.News
{
	public class NewsModel
	{
		/// <summary>
		/// PrintEdition and Galleries start empty, so a new instance has non-null lists unless they
		/// are reassigned.
		/// </summary>
		public NewsModel()
		{
			PrintEdition = new List<PrintEditionNewsModel>();
		}

		public int Id { get; set; }

		public string PublicationDate { get; set; }

		public int[] Nodes_Id { get; set; }

		public string[] Nodes_slug { get; set; }

		public string Description_en { get; set; }

		public string Title_en { get; set; }

        public string Keywords_en { get; set; }

		public string Content_en { get; set; }

		public ImageSizesModel MediaSizesPaths { get; set; }

		public List<string> Galleries = new List<string>();

		public List<PrintEditionNewsModel> PrintEdition { get; set; }

		public string[] AuthorName { get; set; }

		/// <summary>
		/// Returns an empty string when MediaSizesPaths is null. Otherwise ListImage and any
		/// unlisted value give Size1Path, and DetailImage gives Size3Path, already expanded to a
		/// full URL.
		/// </summary>
		public string GetImage(ImageType imageType)
		{
			var value = string.Empty;

			if (MediaSizesPaths == null)
				return string.Empty;

			switch (imageType)
			{
				case ImageType.ListImage:
					value = MediaSizesPaths.Size1Path;
					break;
				case ImageType.DetailImage:
					value = MediaSizesPaths.Size3Path;
					break;
				default:
					value = MediaSizesPaths.Size1Path;
					break;
			}

			return value;
		}

		/// <summary>
		/// Authors are joined with commas and no spaces, with one leading space; for ["A","B"] the
		/// result is " A,B". A null array gives an empty string.
		/// </summary>
		public string GetAuthors()
		{
			var value = string.Empty;

			if (AuthorName != null)
				value = " " + string.Join(",", AuthorName);

			return value;
		}

		#region VIDEOS

		public string MediaDiscriminator { get; set; }

		public string MediaUrl { get; set; }

		public string[] GalleryMediaUrls { get; set; }

		#endregion
	}

	/// <summary>
	/// Stores raw size paths and expands each one when it is read; the setters keep the value
	/// unchanged.
	/// </summary>
	public class ImageSizesModel
	{
		private string _Size1Path;
		private string _Size2Path;
		private string _Size3Path;
		private string _Size4Path;
		private string _Size5Path;

		public string Size1Path
		{
			// A null value stays null. A value that already contains the template with "/{0}"
			// removed is returned as is, which avoids a double prefix. Anything else is formatted
			// in, so with template "base/{0}" the value "x.jpg" becomes "base/x.jpg". The other
			// four getters repeat this.
			get { return _Size1Path == null || _Size1Path.Contains(AppSettings.ImageUrl.Replace("/{0}", "")) ? _Size1Path : string.Format(AppSettings.ImageUrl, _Size1Path); }
			set { _Size1Path = value; }
		}

		public string Size2Path
		{
			get { return _Size2Path == null || _Size2Path.Contains(AppSettings.ImageUrl.Replace("/{0}", "")) ? _Size2Path : string.Format(AppSettings.ImageUrl, _Size2Path); }
			set { _Size2Path = value; }
		}

		public string Size3Path
		{
			get { return _Size3Path == null || _Size3Path.Contains(AppSettings.ImageUrl.Replace("/{0}", "")) ? _Size3Path : string.Format(AppSettings.ImageUrl, _Size3Path); }
			set { _Size3Path = value; }
		}

		public string Size4Path
		{
			get { return _Size4Path == null || _Size4Path.Contains(AppSettings.ImageUrl.Replace("/{0}", "")) ? _Size4Path : string.Format(AppSettings.ImageUrl, _Size4Path); }
			set { _Size4Path = value; }
		}

		public string Size5Path
		{
			get { return _Size5Path == null || _Size5Path.Contains(AppSettings.ImageUrl.Replace("/{0}", "")) ? _Size5Path : string.Format(AppSettings.ImageUrl, _Size5Path); }
			set { _Size5Path = value; }
		}
	}

	public class NewsAdapterProperties
	{
		/// <summary>
		/// Load-more defaults to on unless it is set false.
		/// </summary>
		public bool WithLoadMore { get; set; } = true;

		public NewsListTemplate NewsListTemplate { get; set; }

		public string PrintEditionCoverUrl { get; set; }
	}

	public class PrintEditionNewsModel
	{
		public int Id { get; set; }
		public string NewId { get; set; }
		public int PrintEditionId { get; set; }
		public string Page { get; set; }
	}
}
