/*
 * Maps one eng_part row through LINQ to SQL and ties it to its eng_test by test_id, with format,
 * text, media and order columns describing the part.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Part of a test; question_id holds comma-separated question ids.
    /// </summary>
    [Table(Name = "eng_part")]
    public partial class eng_part
    {
        /// <summary>
        /// Storage for the association below; its getter and setter only read and replace this
        /// field's Entity.
        /// </summary>
        private EntityRef<eng_test> _eng_test;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int part_id { get; set; }

        [Column]
        public int? test_id { get; set; }

        [Column]
        public string format { get; set; }

        [Column]
        public string question_id { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string description { get; set; }

        [Column]
        public string images { get; set; }

        [Column]
        public string files { get; set; }

        [Column]
        public int? @orderby { get; set; }

        [Column]
        public bool? ishome { get; set; }

        [Column]
        public bool? active { get; set; }

        /// <summary>
        /// Not a column, so LINQ to SQL ignores it; it is null until code sets it, and saving the
        /// row keeps only question_id.
        /// </summary>
        public string[] question_array_id { get; set; }

        [Association(Name = "eng_test_eng_part", Storage = "_eng_test", ThisKey = "test_id", OtherKey = "test_id", IsForeignKey = true)]
        public eng_test eng_test
        {
            get { return this._eng_test.Entity; }
            set { this._eng_test.Entity = value; }
        }
    }
}
