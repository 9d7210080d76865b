/*
 * Maps one eng_question row through LINQ to SQL: up to five question texts and five answers, plus
 * media, explanation, options and flags, all nullable. No association is declared; eng_lecture and
 * eng_part hold question ids in string columns instead.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Question; format tells which question/answer columns are used.
    /// </summary>
    [Table(Name = "eng_question")]
    public partial class eng_question
    {
        /// <summary>
        /// Database-generated int key, read back into this property after an insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int question_id { get; set; }

        [Column]
        public string title { get; set; }

        [Column]
        public string format { get; set; }

        [Column]
        public string question { get; set; }

        [Column]
        public string question2 { get; set; }

        [Column]
        public string question3 { get; set; }

        [Column]
        public string question4 { get; set; }

        [Column]
        public string question5 { get; set; }

        [Column]
        public string answer { get; set; }

        [Column]
        public string answer2 { get; set; }

        [Column]
        public string answer3 { get; set; }

        [Column]
        public string answer4 { get; set; }

        [Column]
        public string answer5 { get; set; }

        [Column]
        public string description { get; set; }

        [Column]
        public string images { get; set; }

        [Column]
        public string files { get; set; }

        [Column]
        public string media { get; set; }

        [Column]
        public string explain { get; set; }

        [Column]
        public string options { get; set; }

        /// <summary>
        /// Nullable flag, so a row can hold true, false or NULL; a comparison with true treats NULL
        /// as false.
        /// </summary>
        [Column]
        public bool? error { get; set; }

        [Column]
        public bool? active { get; set; }
    }
}
