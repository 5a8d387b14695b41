/*
 * Describes a user category: id, description, selected marker, path and vertical.
 */
namespace Ray.Models.Models.User
{
	public class UserCategoryDto
	{
		public int Id { get; set; }
        public string Description { get; set; }
        public string SelectedCategory { get; set; }
        public string Path { get; set; }
        public string Vertical { get; set; }

	    /// <summary>
	    /// The explicit empty constructor keeps a parameterless way to create instances.
	    /// </summary>
	    public UserCategoryDto() { }
	}
}
