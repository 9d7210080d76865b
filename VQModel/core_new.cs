/*
 * Maps the core_new table: a news article with its own category key, free-text category, tag and
 * relation strings, and a lazily loaded link to its core_category row.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// News article.
    /// </summary>
    [Table(Name = "core_new")]
    public partial class core_new
    {
        /// <summary>
        /// Backing store named by the association's Storage, so LINQ to SQL fills and reads the
        /// related category through this field.
        /// </summary>
        private EntityRef<core_category> _core_category;

        /// <summary>
        /// Database-generated; InsertOrUpdate inserts when it is 0 and otherwise copies every
        /// non-key, non-association column onto the stored row.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int news_id { get; set; }

        [Column]
        public int? category_id { get; set; }

        /// <summary>
        /// A string column separate from category_id; category_array is kept beside it as an
        /// unmapped array.
        /// </summary>
        [Column]
        public string category { get; set; }

        [Column]
        public string tag { get; set; }

        [Column]
        public string relation { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string description { get; set; }

        [Column]
        public string contents { get; set; }

        [Column]
        public string author { get; set; }

        [Column]
        public string metakeyword { get; set; }

        [Column]
        public string metadescription { get; set; }

        [Column]
        public string images { get; set; }

        [Column]
        public string files { get; set; }

        [Column]
        public string createdate { get; set; }

        [Column]
        public string publishdate { get; set; }

        [Column]
        public string options { get; set; }

        [Column]
        public int? hit { get; set; }

        [Column]
        public int? @orderby { get; set; }

        [Column]
        public bool? ishot { get; set; }

        [Column]
        public bool? isspecial { get; set; }

        [Column]
        public bool? ishome { get; set; }

        [Column]
        public bool? active { get; set; }

        /// <summary>
        /// No Column attribute, so LINQ to SQL neither loads nor saves these arrays, and
        /// InsertOrUpdate, which copies only persistent members, leaves them off the stored row;
        /// JSON deserialization can still fill them.
        /// </summary>
        public string[] category_array { get; set; }

        public string[] tag_array { get; set; }

        public string[] relation_array { get; set; }

        /// <summary>
        /// Joins category_id here to category_id on core_category; InsertOrUpdate skips association
        /// members when copying onto a stored row.
        /// </summary>
        [Association(Name = "core_category_core_new", Storage = "_core_category", ThisKey = "category_id", OtherKey = "category_id", IsForeignKey = true)]
        public core_category core_category
        {
            // With deferred loading, reading Entity fetches the category on first access.
            get { return this._core_category.Entity; }
            set { this._core_category.Entity = value; }
        }
    }
}
