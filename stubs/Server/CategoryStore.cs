// Stand-in for the tool's server and the listings site: the "save to" lists (categories) that the
// real server keeps, held in memory and in a JSON data file that is written after each change.
using System;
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
            if (!File.Exists(DataFile)) return;
            var text = File.ReadAllText(DataFile);
            if (!string.IsNullOrWhiteSpace(text))
                _items.AddRange(JsonConvert.DeserializeObject<List<CategoryItem>>(text) ?? new List<CategoryItem>());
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
                Action undo;
                if (id == 0)
                {
                    int next = _items.Select(i => int.TryParse(i.Category_ID, out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
                    item = new CategoryItem { Category_ID = next.ToString(), Category = name, CategoryType = categoryType.ToString(), AccountId = accountId ?? "" };
                    _items.Add(item);
                    undo = () => _items.Remove(item);
                }
                else
                {
                    item = _items.FirstOrDefault(i => i.Category_ID == id.ToString() && i.Deleted != "1");
                    if (item == null) return null;
                    var old = item.Category;
                    item.Category = name;
                    undo = () => item.Category = old;
                }
                try { Write(); }
                catch { undo(); throw; }
                return item.Clone();
            }
        }

        void Write()
        {
            var dir = Path.GetDirectoryName(DataFile);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            var tmp = DataFile + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(_items, Formatting.Indented));
            if (File.Exists(DataFile)) File.Delete(DataFile);
            File.Move(tmp, DataFile);
        }
    }
}
