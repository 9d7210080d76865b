/*
 * Maps one eng_schedule row with a title, contents, start and end dates kept as strings, an active
 * flag and a sort position in orderby.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Schedule entry.
    /// </summary>
    [Table(Name = "eng_schedule")]
    public partial class eng_schedule
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int schedule_id { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string contents { get; set; }

        [Column]
        public string createdate { get; set; }

        /// <summary>
        /// Column and property are both spelled endate, so the name must stay as written to keep
        /// the mapping.
        /// </summary>
        [Column]
        public string endate { get; set; }

        [Column]
        public bool? active { get; set; }

        [Column]
        public int? @orderby { get; set; }
    }
}
