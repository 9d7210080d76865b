using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// One site setting (title_web, info_company, webmail_*), read by ConfigData.
    /// </summary>
    [Table(Name = "core_config")]
    public partial class core_config
    {
        [Column(IsPrimaryKey = true)]
        public string config_key { get; set; }

        [Column]
        public string config_value { get; set; }
    }
}
