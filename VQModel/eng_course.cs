/*
 * Maps the eng_course table: a course with a title, image and menu and home flags.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Course.
    /// </summary>
    [Table(Name = "eng_course")]
    public partial class eng_course
    {
        /// <summary>
        /// Database-generated; InsertOrUpdate inserts when it is 0.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int course_id { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string description { get; set; }

        [Column]
        public string images { get; set; }

        /// <summary>
        /// Nullable flags; LockUnLock counts null as false when toggling.
        /// </summary>
        [Column]
        public bool? active { get; set; }

        [Column]
        public bool? ismenu { get; set; }

        [Column]
        public bool? ishome { get; set; }

        /// <summary>
        /// The @ escapes the keyword; the column is still named orderby.
        /// </summary>
        [Column]
        public int? @orderby { get; set; }
    }
}
