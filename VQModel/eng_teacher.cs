/*
 * Maps one eng_teacher row with name, technique, avatar, description, an active flag and an
 * orderby position; id is generated by the database on insert.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Teacher.
    /// </summary>
    [Table(Name = "eng_teacher")]
    public partial class eng_teacher
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int id { get; set; }

        [Column]
        public string fullname { get; set; }

        [Column]
        public string technique { get; set; }

        [Column]
        public string avatar { get; set; }

        [Column]
        public string description { get; set; }

        [Column]
        public bool? active { get; set; }

        [Column]
        public int? @orderby { get; set; }
    }
}
