/*
 * LINQ to SQL context on a connection from Connection.Create; core_user gets a typed property, and
 * other mapped types are still reached through GetTable<T>.
 */
using System.Data.Linq;

namespace VQModel
{
    /// <summary>
    /// Context of the core_* tables.
    /// </summary>
    public partial class CoreModelDataContext : System.Data.Linq.DataContext
    {
        public CoreModelDataContext()
            : base(VQModel.Connection.Create())
        {
        }

        public Table<core_user> core_users
        {
            get { return this.GetTable<core_user>(); }
        }
    }
}
