/*
 * Maps the eng_code lookup table, keyed by the code text itself.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Member code lookup.
    /// </summary>
    [Table(Name = "eng_code")]
    public partial class eng_code
    {
        /// <summary>
        /// Not database-generated, so the caller sets it; a null or empty code makes InsertOrUpdate
        /// insert.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string code { get; set; }

        [Column]
        public string title { get; set; }
    }
}
