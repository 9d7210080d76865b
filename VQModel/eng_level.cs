/*
 * Maps the eng_level lookup, keyed by a caller-supplied string level with its display title.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Level lookup.
    /// </summary>
    [Table(Name = "eng_level")]
    public partial class eng_level
    {
        [Column(IsPrimaryKey = true)]
        public string level { get; set; }

        [Column]
        public string title { get; set; }
    }
}
