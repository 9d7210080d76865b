/*
 * Maps the core_category table, a tree in which each row points at its parent row by key.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Content category (tree by parent).
    /// </summary>
    [Table(Name = "core_category")]
    public partial class core_category
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int category_id { get; set; }

        /// <summary>
        /// Null marks a root; InsertOrUpdateRecursive turns a parent of 0 into null before saving,
        /// and DeleteRecursive and TreeReverse walk this column when given "parent".
        /// </summary>
        [Column]
        public int? parent { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string options { get; set; }

        [Column]
        public bool? active { get; set; }

        [Column]
        public bool? ismenu { get; set; }

        [Column]
        public bool? ishome { get; set; }

        /// <summary>
        /// Used for sorting; the @ escapes the keyword and leaves the column name as orderby.
        /// </summary>
        [Column]
        public int? @orderby { get; set; }

        [Column]
        public string metadescription { get; set; }

        [Column]
        public string metakeyword { get; set; }
    }
}
