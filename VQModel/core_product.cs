/*
 * Maps the core_product table, with a category key, free-text category, tag and relation strings,
 * and text prices and discounts.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Product.
    /// </summary>
    [Table(Name = "core_product")]
    public partial class core_product
    {
        /// <summary>
        /// Database-generated; 0 makes InsertOrUpdate insert, any other value that is found makes
        /// it copy columns onto the stored row.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int product_id { get; set; }

        [Column]
        public int? category_id { get; set; }

        /// <summary>
        /// Text column kept apart from category_id; category_array beside it is not mapped.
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
        public string images { get; set; }

        [Column]
        public string options { get; set; }

        [Column]
        public string metadescription { get; set; }

        [Column]
        public string metakeyword { get; set; }

        /// <summary>
        /// Prices and discounts are strings, so any arithmetic must parse them first.
        /// </summary>
        [Column]
        public string prices { get; set; }

        [Column]
        public string discounts { get; set; }

        [Column]
        public string createdate { get; set; }

        [Column]
        public string publishdate { get; set; }

        /// <summary>
        /// View counter; nullable, so null has to be handled as zero when adding.
        /// </summary>
        [Column]
        public int? hit { get; set; }

        [Column]
        public int? @orderby { get; set; }

        [Column]
        public bool? ishome { get; set; }

        [Column]
        public bool? ishot { get; set; }

        [Column]
        public bool? isspecial { get; set; }

        [Column]
        public bool? active { get; set; }

        /// <summary>
        /// Not mapped: never loaded or saved by LINQ to SQL, and InsertOrUpdate does not copy them
        /// onto a stored row.
        /// </summary>
        public string[] category_array { get; set; }

        public string[] tag_array { get; set; }

        public string[] relation_array { get; set; }
    }
}
