// Stand-in for the tool's server and the listings site: the "save to" lists (categories) that the
// real server keeps, held in memory and in a JSON data file that is written after each change.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Server
{
    /// <summary>One "save to" list. All values are kept as strings, as the client reads them through a DataTable.</summary>
    public class CategoryItem
    {
        public string Category_ID { get; set; }
        public string Category { get; set; }
        public string ParentID { get; set; } = "-1";
        public string CategoryType { get; set; }
        public string AccountId { get; set; }
        public string Deleted { get; set; } = "0";
        public CategoryItem Clone() => (CategoryItem)MemberwiseClone();
    }

    /// <summary>The stored lists; thread-safe; persisted to <see cref="DataFile"/>.</summary>
    public class CategoryStore
    {
        readonly object _lock = new object();
        readonly List<CategoryItem> _items = new List<CategoryItem>();
        public string DataFile { get; }

        public CategoryStore(string dataFile)
        {
            DataFile = Path.GetFullPath(dataFile);
            if (File.Exists(DataFile)) _items.AddRange(JsonConvert.DeserializeObject<List<CategoryItem>>(File.ReadAllText(DataFile)));
        }

        /// <summary>Not deleted lists, of the given category type or of all types when it is null.</summary>
        public List<CategoryItem> List(int? categoryType)
        {
            lock (_lock)
                return _items.Where(i => i.Deleted != "1" && (categoryType == null || i.CategoryType == categoryType.Value.ToString()))
                             .Select(i => i.Clone()).ToList();
        }

        /// <summary>Creates a list (id 0) or renames the list with that id; null when there is no such list.</summary>
        public CategoryItem Save(int id, string name, int categoryType, string accountId)
        {
            lock (_lock)
            {
                CategoryItem item;
                if (id == 0)
                {
                    int next = _items.Select(i => int.Parse(i.Category_ID)).DefaultIfEmpty(0).Max() + 1;
                    item = new CategoryItem { Category_ID = next.ToString(), Category = name, CategoryType = categoryType.ToString(), AccountId = accountId };
                    _items.Add(item);
                }
                else
                {
                    item = _items.FirstOrDefault(i => i.Category_ID == id.ToString() && i.Deleted != "1");
                    if (item == null) return null;
                    item.Category = name;
                }
                File.WriteAllText(DataFile, JsonConvert.SerializeObject(_items, Formatting.Indented));
                return item.Clone();
            }
        }
    }
}
