/*
 * Maps one eng_favorite row, linking a username to a lecture or a test by id; both ids are
 * nullable and no association to either table is declared.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Lecture a user keeps as favorite.
    /// </summary>
    [Table(Name = "eng_favorite")]
    public partial class eng_favorite
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int favorite_id { get; set; }

        [Column]
        public string username { get; set; }

        [Column]
        public int? lecture_id { get; set; }

        [Column]
        public int? test_id { get; set; }

        [Column]
        public string date { get; set; }
    }
}
