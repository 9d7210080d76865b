/*
 * Maps one eng_result row, the point a username scored in a test_id on a date held as text;
 * neither id is tied by an association.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Score of a user in a test.
    /// </summary>
    [Table(Name = "eng_result")]
    public partial class eng_result
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int id { get; set; }

        [Column]
        public int? test_id { get; set; }

        [Column]
        public string username { get; set; }

        [Column]
        public int? point { get; set; }

        [Column]
        public string date { get; set; }
    }
}
