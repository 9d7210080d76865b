/*
 * Maps the core_tag table: a tag keyword with a hit count.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Tag of news or products.
    /// </summary>
    [Table(Name = "core_tag")]
    public partial class core_tag
    {
        /// <summary>
        /// Database-generated; InsertOrUpdate inserts when it is 0.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int tag_id { get; set; }

        [Column]
        public string keyword { get; set; }

        [Column]
        public string options { get; set; }

        /// <summary>
        /// Nullable counter; null must be handled as zero when adding.
        /// </summary>
        [Column]
        public int? hit { get; set; }

        [Column]
        public bool? active { get; set; }
    }
}
