/*
 * Maps one eng_table row, a node in a course's table of contents: parent holds the table_id of the
 * node above it, course_id ties it to its eng_course, and eng_lectures gives the lectures whose
 * table_id points here. Both associations go through private storage fields that LINQ to SQL uses
 * directly.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Table of contents of a course (tree by parent).
    /// </summary>
    [Table(Name = "eng_table")]
    public partial class eng_table
    {
        private EntityRef<eng_course> _eng_course;
        private EntitySet<eng_lecture> _eng_lectures;

        /// <summary>
        /// Creates the set up front so eng_lectures is never null, even on a new entity not yet
        /// attached to a DataContext.
        /// </summary>
        public eng_table()
        {
            this._eng_lectures = new EntitySet<eng_lecture>();
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int table_id { get; set; }

        [Column]
        public int? course_id { get; set; }

        [Column]
        public int? parent { get; set; }

        [Column]
        public string level { get; set; }

        [Column]
        public string code { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string description { get; set; }

        [Column]
        public string files { get; set; }

        [Column]
        public string images { get; set; }

        [Column]
        public int? @orderby { get; set; }

        [Column]
        public int? hit { get; set; }

        [Column]
        public bool? isspecial { get; set; }

        [Column]
        public bool? ishome { get; set; }

        [Column]
        public bool? active { get; set; }

        [Association(Name = "eng_course_eng_table", Storage = "_eng_course", ThisKey = "course_id", OtherKey = "course_id", IsForeignKey = true)]
        public eng_course eng_course
        {
            get { return this._eng_course.Entity; }
            set { this._eng_course.Entity = value; }
        }

        /// <summary>
        /// The setter calls Assign, which replaces the set's contents and keeps this same EntitySet
        /// instance instead of swapping it.
        /// </summary>
        [Association(Name = "eng_table_eng_lecture", Storage = "_eng_lectures", ThisKey = "table_id", OtherKey = "table_id")]
        public EntitySet<eng_lecture> eng_lectures
        {
            get { return this._eng_lectures; }
            set { this._eng_lectures.Assign(value); }
        }
    }
}
