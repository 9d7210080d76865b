/*
 * Maps the core_contact table: a visitor's message, plus the reply fields filled in later.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// Contact message and its reply.
    /// </summary>
    [Table(Name = "core_contact")]
    public partial class core_contact
    {
        /// <summary>
        /// Database-generated; a key of 0 means a new row to InsertOrUpdate.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int contact_id { get; set; }

        [Column]
        public string email { get; set; }

        [Column]
        public string fullname { get; set; }

        [Column]
        public string phone { get; set; }

        [Column]
        public string address { get; set; }

        [Column]
        public string contents { get; set; }

        /// <summary>
        /// Dates are plain strings, so sorting or comparing them follows text order, not time
        /// order.
        /// </summary>
        [Column]
        public string datecontact { get; set; }

        [Column]
        public string datereply { get; set; }

        [Column]
        public string comment { get; set; }

        /// <summary>
        /// Nullable flag; LockUnLock toggles it and counts null as false, so the first toggle sets
        /// true.
        /// </summary>
        [Column]
        public bool? reply { get; set; }

        [Column]
        public bool? active { get; set; }
    }
}
