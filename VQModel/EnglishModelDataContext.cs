/*
 * LINQ to SQL context that, like CoreModelDataContext, takes its connection from
 * Connection.Create, so both reach the same configured database.
 */
using System.Data.Linq;

namespace VQModel
{
    /// <summary>
    /// Context of the eng_* tables.
    /// </summary>
    public partial class EnglishModelDataContext : System.Data.Linq.DataContext
    {
        public EnglishModelDataContext()
            : base(VQModel.Connection.Create())
        {
        }

        /// <summary>
        /// Typed shortcuts only; other mapped types, such as eng_course, still work through
        /// GetTable&lt;T&gt;.
        /// </summary>
        public Table<eng_question> eng_questions
        {
            get { return this.GetTable<eng_question>(); }
        }

        public Table<eng_profile> eng_profiles
        {
            get { return this.GetTable<eng_profile>(); }
        }
    }
}
