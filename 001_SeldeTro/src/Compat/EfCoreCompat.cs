// EF Core 5/7 calls the files make, on EF Core 3.1 (the newest that runs on net48).
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace SeldeTro
{
    /// <summary>ExecuteDelete (EF Core 7): one DELETE in the store at once, outside the change tracker.</summary>
    public static class EntityFrameworkQueryableExtensions
    {
        /// <summary>
        /// Deletes the rows the query selects and returns how many. The keys are read through the
        /// query without tracking, then deleted by key in the local store.
        /// </summary>
        public static int ExecuteDelete<TSource>(this IQueryable<TSource> source) where TSource : class
        {
            using var db = new CustomDbContext();
            var entityType = db.Model.FindEntityType(typeof(TSource))
                ?? throw new InvalidOperationException(typeof(TSource).Name + " is not a table of the local store.");
            var key = entityType.FindPrimaryKey().Properties.Single();
            var e = Expression.Parameter(typeof(TSource), "e");
            var read = Expression.Lambda<Func<TSource, object>>(Expression.Convert(
                Expression.Call(typeof(EF), nameof(EF.Property), new[] { key.ClrType }, e, Expression.Constant(key.Name)), typeof(object)), e);
            var keys = source.AsNoTracking().Select(read).ToList();
            int total = 0;
            for (int i = 0; i < keys.Count; i += 500)
            {
                var part = keys.Skip(i).Take(500).ToArray();
                string sql = $"DELETE FROM \"{entityType.GetTableName()}\" WHERE \"{key.GetColumnName()}\" IN ("
                    + string.Join(", ", part.Select((_, n) => "{" + n + "}")) + ")";
                total += db.Database.ExecuteSqlRaw(sql, part);
            }
            return total;
        }
    }

    /// <summary>
    /// Column with precision: / scale: (EF Core 5) in a migration: SQLite keeps REAL and TEXT
    /// without either, so both are dropped and the rest goes to 3.1's Column.
    /// </summary>
    public static class MigrationColumnCompat
    {
        public static OperationBuilder<AddColumnOperation> Column<T>(this ColumnsBuilder table, string type = null, bool? unicode = null,
            int? maxLength = null, bool rowVersion = false, string name = null, bool nullable = false, object defaultValue = null,
            string defaultValueSql = null, string computedColumnSql = null, bool? fixedLength = null, string comment = null,
            int? precision = null, int? scale = null)
            => table.Column<T>(type, unicode, maxLength, rowVersion, name, nullable, defaultValue, defaultValueSql, computedColumnSql, fixedLength, comment);
    }

    /// <summary>ChangeTracker.Clear (EF Core 5): stops tracking every entity.</summary>
    public static class EfCoreCompat
    {
        public static void Clear(this ChangeTracker tracker)
        {
            foreach (var entry in tracker.Entries().ToList())
                entry.State = EntityState.Detached;
        }
    }
}
