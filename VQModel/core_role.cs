using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Admin role; module holds the comma-separated admin modules.
    /// </summary>
    [Table(Name = "core_role")]
    public partial class core_role
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int role_id { get; set; }

        [Column]
        public string name { get; set; }

        [Column]
        public string module { get; set; }

        public string[] module_array { get; set; }
    }
}
