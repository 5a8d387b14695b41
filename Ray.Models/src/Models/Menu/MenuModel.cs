/*
 * Models a menu tree plus flat app-menu entries. MenuModel holds top-level Items, each Item and
 * Child can nest further Child lists through Childs to any depth, and each carries a Menu link
 * with type, URL and node id.
 */
using System.Collections.Generic;

namespace Ray.Models.Models.Menu
{
	public class MenuModel
	{
		public int Id { get; set; }

		public int Type { get; set; }

		public List<Item> Items { get; set; }
	}

    public class Item
    {
        public string Title { get; set; }

        public string Label { get; set; }

        public Menu Menu { get; set; }

        public List<Child> Childs { get; set; }
    }

    public class Child
    {
        public string Title { get; set; }

        public string Label { get; set; }

        public Menu Menu { get; set; }

        /// <summary>
        /// Child refers to its own type here, which is what allows the nesting to go arbitrarily
        /// deep.
        /// </summary>
        public List<Child> Childs { get; set; }
    }

    /// <summary>
    /// This class, not the Ray.Models.Enums.Menu enum, is the type of the Menu properties above,
    /// because it sits in this namespace.
    /// </summary>
    public class Menu
    {
        public int MenuType { get; set; }

        public string Url { get; set; }

        public int NodeId { get; set; }
    }

    public class AppMenu
    {
        /// <summary>
        /// A public field starting as an empty list, so new instances can have items added without
        /// a null check.
        /// </summary>
        public List<AppMenuItem> AppMenuItem = new List<AppMenuItem>();
    }

    public class AppMenuItem
    {
        public int NodeId { get; set; }

        public string Url { get; set; }

        public string Title { get; set; }
    }

    public class AppMenuModel
    {
        public int NodeId { get; set; }

        public string Title { get; set; }

        public string Url { get; set; }
    }
}
