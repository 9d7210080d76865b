using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Script.Serialization;

namespace VQData
{
    /// <summary>
    /// The admin helpers: JSON forms, deleting, locking, option lists and trees, on top of UILayer.
    /// </summary>
    public class BusinessLayer<TContext> : UILayer<TContext> where TContext : DataContext, new()
    {
        #region Read

        /// <summary>
        /// All rows of T projected by the selector, already loaded.
        /// </summary>
        public IList<object> List<T>(Expression<Func<T, object>> selector) where T : class
        {
            return context.GetTable<T>().Select(Translatable(selector)).ToList();
        }

        /// <summary>
        /// Rows of T filtered, ordered and paged, then projected, already loaded; null means no filter, the
        /// table's order and no paging.
        /// </summary>
        public IList<object> List<T>(Expression<Func<T, bool>> where, Expression<Func<T, object>> orderBy, int? skip, int? take, Expression<Func<T, object>> selector) where T : class
        {
            IQueryable<T> rows = context.GetTable<T>();
            if (where != null) rows = rows.Where(where);
            if (orderBy != null)
            {
                // LINQ to SQL can't order by object: order by the column itself.
                Expression key = orderBy.Body.NodeType == ExpressionType.Convert ? ((UnaryExpression)orderBy.Body).Operand : orderBy.Body;
                rows = rows.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), "OrderBy", new[] { typeof(T), key.Type }, rows.Expression, Expression.Quote(Expression.Lambda(key, orderBy.Parameters))));
            }
            if (skip.HasValue) rows = rows.Skip(skip.Value);
            if (take.HasValue) rows = rows.Take(take.Value);
            return rows.Select(Translatable(selector)).ToList();
        }

        /// <summary>
        /// Rows of T as option items { id, title, parent, check }: id from FieldArray, title from TextField,
        /// parent from the Criteria column (null without one), check when id is in DefaultValue.
        /// </summary>
        public IList<object> RenderArray<T>(string FieldArray, string TextField, string Criteria, List<object> DefaultValue, Expression<Func<T, bool>> where = null) where T : class
        {
            IQueryable<T> rows = context.GetTable<T>();
            if (where != null) rows = rows.Where(where);
            List<string> selected = DefaultValue == null ? new List<string>() : DefaultValue.Where(v => v != null).Select(v => v.ToString()).ToList();
            return rows.AsEnumerable().Select(r =>
            {
                object id = GetValue(r, FieldArray);
                return (object)new Dictionary<string, object>
                {
                    { "id", id },
                    { "title", GetValue(r, TextField) },
                    { "parent", Criteria == null ? null : GetValue(r, Criteria) },
                    { "check", id != null && selected.Contains(id.ToString()) }
                };
            }).ToList();
        }

        /// <summary>
        /// Links from the root down to the row with key id, following parentColumn, joined by separator.
        /// </summary>
        public string TreeReverse<T>(object id, string parentColumn, string textColumn, string url, string separator) where T : class
        {
            List<string> links = new List<string>();
            T row = id == null ? null : Find<T>(id);
            while (row != null)
            {
                object key = KeyOf<T>().MemberAccessor.GetBoxedValue(row);
                links.Insert(0, "<a href=" + url + key + ">" + HttpUtility.HtmlEncode(Convert.ToString(GetValue(row, textColumn))) + "</a>");
                object parent = GetValue(row, parentColumn);
                row = parent == null ? null : Find<T>(parent);
            }
            return string.Join(separator, links);
        }

        #endregion

        #region Write

        /// <summary>
        /// A new, detached T from its JSON form.
        /// </summary>
        public T Deserialize<T>(string json)
        {
            return new JavaScriptSerializer().Deserialize<T>(json);
        }

        public T InsertOrUpdate<T>(string json) where T : class
        {
            return InsertOrUpdate(Deserialize<T>(json));
        }

        /// <summary>
        /// Saves a tree node; a parent of 0 means the node is a root.
        /// </summary>
        public void InsertOrUpdateRecursive<T>(T entity, string parentColumn) where T : class
        {
            var property = typeof(T).GetProperty(parentColumn);
            object parent = property.GetValue(entity, null);
            if (parent != null && parent.Equals(0)) property.SetValue(entity, null, null);
            InsertOrUpdate(entity);
        }

        /// <summary>
        /// Deletes the rows whose keys are listed (comma-separated).
        /// </summary>
        public void Delete<T>(string ids) where T : class
        {
            foreach (string id in Split(ids))
            {
                T row = Find<T>(id);
                if (row != null) context.GetTable<T>().DeleteOnSubmit(row);
            }
            context.SubmitChanges();
        }

        /// <summary>
        /// Deletes the listed rows and every row below them, following parentColumn.
        /// </summary>
        public void DeleteRecursive<T>(string ids, string parentColumn) where T : class
        {
            List<T> rows = context.GetTable<T>().ToList();
            Queue<string> keys = new Queue<string>(Split(ids));
            while (keys.Count > 0)
            {
                string id = keys.Dequeue();
                T row = rows.FirstOrDefault(r => Convert.ToString(KeyOf<T>().MemberAccessor.GetBoxedValue(r)) == id);
                if (row == null) continue;
                rows.Remove(row);
                context.GetTable<T>().DeleteOnSubmit(row);
                foreach (T child in rows.Where(r => Convert.ToString(GetValue(r, parentColumn)) == id))
                    keys.Enqueue(Convert.ToString(KeyOf<T>().MemberAccessor.GetBoxedValue(child)));
            }
            context.SubmitChanges();
        }

        /// <summary>
        /// Toggles a bool column on the listed rows; null counts as false.
        /// </summary>
        public void LockUnLock<T>(string ids, string column) where T : class
        {
            var property = typeof(T).GetProperty(column);
            foreach (string id in Split(ids))
            {
                T row = Find<T>(id);
                if (row == null) continue;
                bool? value = (bool?)property.GetValue(row, null);
                property.SetValue(row, value != true, null);
            }
            context.SubmitChanges();
        }

        private static string[] Split(string ids)
        {
            return (ids ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
        }

        #endregion
    }
}
