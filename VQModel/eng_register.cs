/*
 * Maps one eng_register row: the name, phone, email and message a person sent for a classroom_id,
 * with date and status kept as free strings and an active flag; no association to a classroom
 * table is declared.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Registration to a class.
    /// </summary>
    [Table(Name = "eng_register")]
    public partial class eng_register
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int register_id { get; set; }

        [Column]
        public int? classroom_id { get; set; }

        [Column]
        public string fullname { get; set; }

        [Column]
        public string phone { get; set; }

        [Column]
        public string email { get; set; }

        [Column]
        public string contents { get; set; }

        [Column]
        public string date { get; set; }

        [Column]
        public string status { get; set; }

        [Column]
        public bool? active { get; set; }
    }
}
