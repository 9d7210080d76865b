/*
 * Maps one eng_test row: code, title, description, media, time and options held as strings, with
 * flags and a sort position. course_id is a nullable int with no association declared here, while
 * eng_part reaches tests through its own foreign key on test_id.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Test (TOEIC form).
    /// </summary>
    [Table(Name = "eng_test")]
    public partial class eng_test
    {
        /// <summary>
        /// Generated by the database on insert, then read back into this property.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int test_id { get; set; }

        [Column]
        public int? course_id { get; set; }

        [Column]
        public string code { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string description { get; set; }

        [Column]
        public string images { get; set; }

        [Column]
        public string files { get; set; }

        [Column]
        public string time { get; set; }

        [Column]
        public bool? isrequest { get; set; }

        [Column]
        public int? @orderby { get; set; }

        [Column]
        public bool? active { get; set; }

        [Column]
        public string username { get; set; }

        [Column]
        public string date { get; set; }

        [Column]
        public string options { get; set; }
    }
}
