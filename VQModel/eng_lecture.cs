/*
 * Maps one eng_lecture row through LINQ to SQL and ties it to its eng_table by table_id, the same
 * association that eng_table exposes as its eng_lectures set. Most columns are nullable text or
 * flags, and two string arrays sit beside them for values the row stores as single strings.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Lecture of a table; code holds the member codes that may view it.
    /// </summary>
    [Table(Name = "eng_lecture")]
    public partial class eng_lecture
    {
        private EntityRef<eng_table> _eng_table;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int lecture_id { get; set; }

        [Column]
        public int? table_id { get; set; }

        [Column]
        public string question_id { get; set; }

        [Column]
        public string format { get; set; }

        [Column]
        public string code { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string description { get; set; }

        [Column]
        public string english { get; set; }

        [Column]
        public string vietnam { get; set; }

        [Column]
        public string note { get; set; }

        [Column]
        public string images { get; set; }

        [Column]
        public string files { get; set; }

        [Column]
        public string createdate { get; set; }

        [Column]
        public int? @orderby { get; set; }

        [Column]
        public int? hit { get; set; }

        [Column]
        public bool? ishot { get; set; }

        [Column]
        public bool? isspecial { get; set; }

        [Column]
        public bool? ishome { get; set; }

        [Column]
        public bool? active { get; set; }

        /// <summary>
        /// No Column attribute, so LINQ to SQL neither loads nor saves this; it stays null until
        /// code sets it, and question_id remains the stored value.
        /// </summary>
        public string[] question_array_id { get; set; }

        public string[] code_array_id { get; set; }

        /// <summary>
        /// IsForeignKey marks this side as holding the key: table_id here matches table_id of
        /// eng_table.
        /// </summary>
        [Association(Name = "eng_table_eng_lecture", Storage = "_eng_table", ThisKey = "table_id", OtherKey = "table_id", IsForeignKey = true)]
        public eng_table eng_table
        {
            get { return this._eng_table.Entity; }
            set { this._eng_table.Entity = value; }
        }
    }
}
