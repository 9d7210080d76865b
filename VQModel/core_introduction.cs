/*
 * Maps the core_introduction table: an introduction page filed under a category and counted by
 * hits.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Introduction page.
    /// </summary>
    [Table(Name = "core_introduction")]
    public partial class core_introduction
    {
        /// <summary>
        /// Database-generated; InsertOrUpdate inserts when this is 0.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int introduction_id { get; set; }

        /// <summary>
        /// Holds a category_id key; only a plain nullable int here.
        /// </summary>
        [Column]
        public int? category_id { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string contents { get; set; }

        [Column]
        public string date { get; set; }

        [Column]
        public string metakeyword { get; set; }

        [Column]
        public string metadescription { get; set; }

        /// <summary>
        /// View counter; nullable, so code adding to it must treat null as zero.
        /// </summary>
        [Column]
        public int? hit { get; set; }

        [Column]
        public int? @orderby { get; set; }

        /// <summary>
        /// LockUnLock flips it, reading null as false.
        /// </summary>
        [Column]
        public bool? ishome { get; set; }

        [Column]
        public bool? active { get; set; }
    }
}
