/*
 * Maps the core_advertisement table; width and height are kept as strings, not numbers.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Advertisement banner.
    /// </summary>
    [Table(Name = "core_advertisement")]
    public partial class core_advertisement
    {
        /// <summary>
        /// Filled in by the database; a value of 0 makes UILayer.InsertOrUpdate insert rather than
        /// update.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int advertisement_id { get; set; }

        [Column]
        public string url { get; set; }

        [Column]
        public string images { get; set; }

        [Column]
        public string width { get; set; }

        [Column]
        public string height { get; set; }

        [Column]
        public bool? active { get; set; }

        /// <summary>
        /// The @ only escapes the contextual keyword; the mapped column name is still orderby.
        /// </summary>
        [Column]
        public int? @orderby { get; set; }
    }
}
