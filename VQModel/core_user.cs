/*
 * Maps the core_user table: an account with a role key and a lazily loaded link to its core_role
 * row.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace VQModel
{
    /// <summary>
    /// User account (username, password, email stored encrypted).
    /// </summary>
    [Table(Name = "core_user")]
    public partial class core_user
    {
        /// <summary>
        /// Backing field named in the association's Storage; LINQ to SQL loads the role through it.
        /// </summary>
        private EntityRef<core_role> _core_role;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int user_id { get; set; }

        /// <summary>
        /// Key of core_role; the association below joins on it.
        /// </summary>
        [Column]
        public int? role_id { get; set; }

        [Column]
        public string username { get; set; }

        [Column]
        public string password { get; set; }

        [Column]
        public string email { get; set; }

        [Column]
        public string startdate { get; set; }

        [Column]
        public string options { get; set; }

        /// <summary>
        /// Nullable; LockUnLock flips it, treating null as false.
        /// </summary>
        [Column]
        public bool? isadmin { get; set; }

        [Column]
        public bool? active { get; set; }

        /// <summary>
        /// Joins role_id here to role_id on core_role; InsertOrUpdate skips this member when
        /// copying onto a stored row.
        /// </summary>
        [Association(Name = "core_role_core_user", Storage = "_core_role", ThisKey = "role_id", OtherKey = "role_id", IsForeignKey = true)]
        public core_role core_role
        {
            // With deferred loading, the role is fetched on first read.
            get { return this._core_role.Entity; }
            set { this._core_role.Entity = value; }
        }
    }
}
