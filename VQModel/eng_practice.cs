/*
 * Maps one eng_practice row, with title and description, and reaches the eng_course it belongs to
 * through the course_id foreign key association.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Practice of a course.
    /// </summary>
    [Table(Name = "eng_practice")]
    public partial class eng_practice
    {
        private EntityRef<eng_course> _eng_course;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int practice_id { get; set; }

        [Column]
        public int? course_id { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string description { get; set; }

        /// <summary>
        /// ThisKey and OtherKey are both course_id, so a practice matches the course whose
        /// course_id equals its own.
        /// </summary>
        [Association(Name = "eng_course_eng_practice", Storage = "_eng_course", ThisKey = "course_id", OtherKey = "course_id", IsForeignKey = true)]
        public eng_course eng_course
        {
            get { return this._eng_course.Entity; }
            set { this._eng_course.Entity = value; }
        }
    }
}
