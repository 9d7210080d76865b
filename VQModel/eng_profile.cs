/*
 * Maps one eng_profile row holding a user's contact fields, avatar, website and favorites as plain
 * strings; user_id is nullable and no association to a user table is declared, so the link is made
 * only by queries on that id.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Profile of a user.
    /// </summary>
    [Table(Name = "eng_profile")]
    public partial class eng_profile
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int profile_id { get; set; }

        [Column]
        public int? user_id { get; set; }

        [Column]
        public string fullname { get; set; }

        [Column]
        public string phone { get; set; }

        [Column]
        public string address { get; set; }

        [Column]
        public string favorites { get; set; }

        [Column]
        public string avatar { get; set; }

        [Column]
        public string website { get; set; }
    }
}
