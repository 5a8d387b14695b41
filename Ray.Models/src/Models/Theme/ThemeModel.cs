/*
 * ThemeModel wraps ThemeData, whose Structure is a raw string, with an untyped pagination object.
 * ThemesConfig holds logos, color strings, an image source and per-section colors keyed by node
 * id.
 */
using System;
using System.Collections.Generic;

namespace Ray.Models.Models.Theme
{
	public class ThemeModel
	{
		public ThemeData Data { get; set; }
		public object Pagination { get; set; }
	}

	public class ThemeData
	{
		public string Structure { get; set; }
		public int Id { get; set; }
		/// <summary>
		/// The user fields and LastModificationDate are typed object, so any JSON value, including
		/// null, binds; only CreationDate must parse as a DateTime.
		/// </summary>
		public object CreationUser { get; set; }
		public DateTime CreationDate { get; set; }
		public object LastModificationUser { get; set; }
		public object LastModificationDate { get; set; }
	}

    public class SectionsColor
    {
        public int NodeId { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }
    }

    public class ThemesConfig
    {
        public string MainLogo { get; set; }

        public string MobileLogo { get; set; }

        public string First { get; set; }

        public string SecondColor { get; set; }

        public string ThirdColor { get; set; }

	    public string ImgSource { get; set; }

	    public List<SectionsColor> SectionsColors { get; set; }
    }
}
