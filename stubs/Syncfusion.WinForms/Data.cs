// Stand-in for Syncfusion.Data / Syncfusion.DataSource (Syncfusion's data view behind SfDataGrid, not served
// here): a list view over a data source that filters through Filter and sorts through SortColumnDescriptions
// and SortComparers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Syncfusion.DataSource
{
    public enum ListSortDirection { Ascending, Descending }
}

namespace Syncfusion.Data
{
    public interface ISortDirection
    {
        Syncfusion.DataSource.ListSortDirection SortDirection { get; set; }
    }

    public class Group
    {
        public object Key { get; set; }
    }

    public class SortComparer
    {
        public string PropertyName { get; set; }
        public IComparer<object> Comparer { get; set; }
    }

    public class SortComparers : ObservableCollection<SortComparer>
    {
    }

    public class SortColumnDescription
    {
        public string ColumnName { get; set; }
        public System.ComponentModel.ListSortDirection SortDirection { get; set; }
    }

    public class SortColumnDescriptions : ObservableCollection<SortColumnDescription>
    {
    }

    public interface IPropertyAccessProvider
    {
        object GetValue(object record, string propertyName);
    }

    public interface ICollectionViewAdv
    {
        Predicate<object> Filter { get; set; }
        Syncfusion.WinForms.DataGrid.RecordsList Records { get; }
        IEnumerable SourceCollection { get; }
        object SelectedItem { get; }
        void RefreshFilter(bool refreshAll = false);
        void Refresh();
        IPropertyAccessProvider GetPropertyAccessProvider();
    }

    /// <summary>The grid's view of its source: the items that pass Filter, in sort order.</summary>
    internal class CollectionViewAdv : ICollectionViewAdv, IPropertyAccessProvider
    {
        readonly IEnumerable _source;
        readonly SortColumnDescriptions _sorts;
        readonly SortComparers _comparers;
        readonly Func<object> _selected;
        Predicate<object> _filter;

        internal CollectionViewAdv(IEnumerable source, SortColumnDescriptions sorts, SortComparers comparers, Func<object> selected)
        {
            _source = source; _sorts = sorts; _comparers = comparers; _selected = selected;
            Refresh();
        }

        internal event EventHandler Changed;

        public Predicate<object> Filter { get => _filter; set { _filter = value; RefreshFilter(); } }
        public Syncfusion.WinForms.DataGrid.RecordsList Records { get; } = new Syncfusion.WinForms.DataGrid.RecordsList();
        public object SelectedItem => _selected();
        public IEnumerable SourceCollection => _source;

        public void RefreshFilter(bool refreshAll = false) => Refresh();

        public void Refresh()
        {
            IEnumerable<object> items = _source.Cast<object>();
            if (_filter != null) items = items.Where(x => _filter(x));
            IOrderedEnumerable<object> ordered = null;
            foreach (var d in _sorts)
            {
                var cmp = _comparers.FirstOrDefault(c => c.PropertyName == d.ColumnName)?.Comparer;
                var name = d.ColumnName;
                Func<object, object> key = cmp != null ? (x => x) : (x => GetValue(x, name));
                IComparer<object> comparer = cmp ?? Comparer<object>.Create(CompareValues);
                if (cmp is ISortDirection sd)
                    sd.SortDirection = d.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? Syncfusion.DataSource.ListSortDirection.Ascending : Syncfusion.DataSource.ListSortDirection.Descending;
                bool desc = d.SortDirection == System.ComponentModel.ListSortDirection.Descending;
                ordered = ordered == null ? (desc ? items.OrderByDescending(key, comparer) : items.OrderBy(key, comparer))
                                          : (desc ? ordered.ThenByDescending(key, comparer) : ordered.ThenBy(key, comparer));
            }
            Records.Clear();
            Records.AddRange((ordered ?? items).Select(x => new Syncfusion.WinForms.DataGrid.RecordEntry(x)));
            Changed?.Invoke(this, EventArgs.Empty);
        }

        static int CompareValues(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        public IPropertyAccessProvider GetPropertyAccessProvider() => this;

        public object GetValue(object record, string propertyName)
        {
            if (record is Syncfusion.WinForms.DataGrid.RecordEntry re) record = re.Data;
            if (record == null || string.IsNullOrEmpty(propertyName)) return null;
            object value = record;
            foreach (var part in propertyName.Split('.'))
            {
                if (value == null) return null;
                var p = TypeDescriptor.GetProperties(value).Find(part, false);
                if (p == null) return null;
                value = p.GetValue(value);
            }
            return value;
        }
    }
}

namespace Syncfusion.Data.Extensions { internal static class NamespaceMarker { } }
namespace Syncfusion.DataSource.Extensions { internal static class NamespaceMarker { } }
