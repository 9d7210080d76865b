/*
 * Maps the core_faq table; each row holds a visitor's question and, once answered, the answer.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Question asked by a visitor.
    /// </summary>
    [Table(Name = "core_faq")]
    public partial class core_faq
    {
        /// <summary>
        /// Database-generated; 0 makes InsertOrUpdate insert a new row.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int faq_id { get; set; }

        [Column]
        public string fullname { get; set; }

        [Column]
        public string email { get; set; }

        [Column]
        public string phone { get; set; }

        [Column]
        public string address { get; set; }

        [Column]
        public string question { get; set; }

        [Column]
        public string answer { get; set; }

        /// <summary>
        /// Stored as text, so ordering by it compares characters, not dates.
        /// </summary>
        [Column]
        public string createdate { get; set; }

        [Column]
        public int? @orderby { get; set; }

        /// <summary>
        /// Nullable bool; LockUnLock flips it with null read as false.
        /// </summary>
        [Column]
        public bool? reply { get; set; }

        /// <summary>
        /// Same toggling rule as reply: null and false both become true.
        /// </summary>
        [Column]
        public bool? active { get; set; }
    }
}
