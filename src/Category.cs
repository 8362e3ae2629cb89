using System.Collections.Generic;

namespace Obsalin
{
    /// <summary>A category of the site: its value (the server's category type) and its path on the site.</summary>
    public class Category
    {
        public int Value { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }

        public override string ToString() => Name;

        /// <summary>The Category box's entries; Value -1 means "don't save to a list".</summary>
        public static readonly List<Category> List = new List<Category>
        {
            new Category { Value = 1, Name = "Houses for sale", Path = "for-sale/houses/" },
            new Category { Value = 2, Name = "Land for sale", Path = "for-sale/land/" },
            new Category { Value = 3, Name = "Houses for rent", Path = "for-rent/houses/" },
            new Category { Value = -1, Name = "Houses for sale (don't save to a list)", Path = "for-sale/houses/" },
        };
    }
}
