/*
 * Maps the eng_classroom table: a class opening with a code, a start and end date, and display
 * flags.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Class opening.
    /// </summary>
    [Table(Name = "eng_classroom")]
    public partial class eng_classroom
    {
        /// <summary>
        /// Database-generated; 0 means a new row to InsertOrUpdate.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int classroom_id { get; set; }

        [Column]
        public string code { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string contents { get; set; }

        /// <summary>
        /// Both dates are strings, so comparing them compares text, not times.
        /// </summary>
        [Column]
        public string createdate { get; set; }

        [Column]
        public string enddate { get; set; }

        [Column]
        public int? @orderby { get; set; }

        /// <summary>
        /// Nullable flags; LockUnLock turns null into true on the first toggle.
        /// </summary>
        [Column]
        public bool? ishot { get; set; }

        [Column]
        public bool? isspecial { get; set; }

        [Column]
        public bool? active { get; set; }
    }
}
