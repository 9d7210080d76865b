using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Script.Serialization;

namespace VQData
{
    /// <summary>
    /// Reads and simple writes over one LINQ to SQL context. Every mapped entity can be used, whichever context
    /// type is given, since both contexts reach the same database.
    /// </summary>
    public class UILayer<TContext> : IDisposable where TContext : DataContext, new()
    {
        protected readonly TContext context = new TContext();

        #region Read

        /// <summary>
        /// The whole table of T, as a deferred query.
        /// </summary>
        public IQueryable<T> List<T>() where T : class
        {
            return context.GetTable<T>();
        }

        /// <summary>
        /// The first row matching the predicate, or null.
        /// </summary>
        public T Get<T>(Expression<Func<T, bool>> predicate) where T : class
        {
            return context.GetTable<T>().Where(predicate).FirstOrDefault();
        }

        /// <summary>
        /// The first row matching the predicate projected by the selector, or null.
        /// </summary>
        public object Get<T>(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> selector) where T : class
        {
            return context.GetTable<T>().Where(predicate).Select(Translatable(selector)).FirstOrDefault();
        }

        /// <summary>
        /// Mono's LINQ to SQL can't translate string.IsNullOrEmpty inside a condition; it gets the same test spelt out.
        /// </summary>
        protected static Expression<Func<T, object>> Translatable<T>(Expression<Func<T, object>> selector)
        {
            return (Expression<Func<T, object>>)new NullOrEmpty().Visit(selector);
        }

        private class NullOrEmpty : ExpressionVisitor
        {
            protected override Expression VisitMethodCall(MethodCallExpression node)
            {
                if (node.Method.DeclaringType != typeof(string) || node.Method.Name != "IsNullOrEmpty") return base.VisitMethodCall(node);
                Expression text = Visit(node.Arguments[0]);
                return Expression.OrElse(Expression.Equal(text, Expression.Constant(null, typeof(string))), Expression.Equal(text, Expression.Constant(string.Empty)));
            }
        }

        /// <summary>
        /// The value of a public property of obj, read by name; null for a null obj.
        /// </summary>
        public object GetValue(object obj, string propertyName)
        {
            if (obj == null) return null;
            PropertyInfo property = obj.GetType().GetProperty(propertyName);
            return property == null ? null : property.GetValue(obj, null);
        }

        /// <summary>
        /// Writes obj as JSON to the current response.
        /// </summary>
        public void RenderWrite(object obj)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = "application/json";
            response.Write(new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(obj));
        }

        #endregion

        #region Write

        /// <summary>
        /// Inserts entity when its key is not set or not found, else copies its columns onto the stored row.
        /// Saves at once and returns the saved entity, identity filled in.
        /// </summary>
        public T InsertOrUpdate<T>(T entity) where T : class
        {
            Table<T> table = context.GetTable<T>();
            MetaDataMember key = KeyOf<T>();
            object id = key.MemberAccessor.GetBoxedValue(entity);
            T stored = IsDefault(id) ? null : Find<T>(id);
            if (stored == null)
            {
                table.InsertOnSubmit(entity);
                stored = entity;
            }
            else if (!ReferenceEquals(stored, entity))
            {
                object target = stored;
                foreach (MetaDataMember member in context.Mapping.GetMetaType(typeof(T)).PersistentDataMembers)
                {
                    if (member.IsPrimaryKey || member.IsAssociation) continue;
                    member.MemberAccessor.SetBoxedValue(ref target, member.MemberAccessor.GetBoxedValue(entity));
                }
            }
            context.SubmitChanges();
            return stored;
        }

        /// <summary>
        /// Sets one column, by name, on the row with key id.
        /// </summary>
        public void Update<T>(object id, string column, object value) where T : class
        {
            object row = Find<T>(id);
            if (row == null) return;
            PropertyInfo property = typeof(T).GetProperty(column);
            property.SetValue(row, ChangeType(value, property.PropertyType), null);
            context.SubmitChanges();
        }

        #endregion

        #region Keys

        protected MetaDataMember KeyOf<T>()
        {
            return context.Mapping.GetMetaType(typeof(T)).IdentityMembers[0];
        }

        /// <summary>
        /// The row whose key equals id (converted to the key's type), or null.
        /// </summary>
        protected T Find<T>(object id) where T : class
        {
            MetaDataMember key = KeyOf<T>();
            object value = ChangeType(id, key.Type);
            ParameterExpression row = Expression.Parameter(typeof(T), "row");
            Expression<Func<T, bool>> predicate = Expression.Lambda<Func<T, bool>>(
                Expression.Equal(Expression.Property(row, key.Name), Expression.Constant(value, key.Type)), row);
            return context.GetTable<T>().Where(predicate).FirstOrDefault();
        }

        protected static object ChangeType(object value, Type type)
        {
            if (value == null) return null;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value.ToString().Trim(), target);
        }

        private static bool IsDefault(object id)
        {
            return id == null || id.Equals(0) || string.IsNullOrEmpty(id.ToString());
        }

        #endregion

        public void Dispose()
        {
            context.Dispose();
        }
    }
}
