/*
 * Maps one row of the eng_excercise table through LINQ to SQL attributes. Each property is a
 * column of the same name, and the row links to its eng_lecture through the lecture_id key.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Exercise of a lecture.
    /// </summary>
    [Table(Name = "eng_excercise")]
    public partial class eng_excercise
    {
        /// <summary>
        /// Backing storage that the association below names in Storage, so LINQ to SQL reads and
        /// writes the referenced lecture through this field directly.
        /// </summary>
        private EntityRef<eng_lecture> _eng_lecture;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int excercise_id { get; set; }

        [Column]
        public int? lecture_id { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string description { get; set; }

        [Column]
        public string question { get; set; }

        [Column]
        public string answer { get; set; }

        [Column]
        public string explain { get; set; }

        [Column]
        public string images { get; set; }

        [Column]
        public string files { get; set; }

        /// <summary>
        /// The @ lets the property be named orderby, and with no Name given the mapped column is
        /// orderby too.
        /// </summary>
        [Column]
        public int? @orderby { get; set; }

        [Column]
        public bool? active { get; set; }

        [Association(Name = "eng_lecture_eng_excercise", Storage = "_eng_lecture", ThisKey = "lecture_id", OtherKey = "lecture_id", IsForeignKey = true)]
        public eng_lecture eng_lecture
        {
            get { return this._eng_lecture.Entity; }
            set { this._eng_lecture.Entity = value; }
        }
    }
}
