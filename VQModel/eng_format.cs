/*
 * Maps the eng_format lookup, keyed by a string the database does not generate, so every insert
 * supplies its own format.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Question format lookup.
    /// </summary>
    [Table(Name = "eng_format")]
    public partial class eng_format
    {
        [Column(IsPrimaryKey = true)]
        public string format { get; set; }

        [Column]
        public string title { get; set; }
    }
}
