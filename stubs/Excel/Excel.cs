// Stand-in for Microsoft Excel's interop library (Microsoft.Office.Interop.Excel): Excel can't be
// had here. Written from the add-in's calls only: workbooks and cells held in memory, and a
// workbook made visible is shown in a plain window listing its cells.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Workbook
    {
        Sheets Worksheets { get; }
    }

    public class Application
    {
        /// <summary>Every Excel application the add-in started, newest last.</summary>
        public static readonly List<Application> Instances = new List<Application>();

        public Application()
        {
            Workbooks = new Workbooks(this);
            Instances.Add(this);
        }

        bool visible;
        internal Form window;

        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook => Workbooks.LastOrDefault();
        public Sheets Worksheets => ActiveWorkbook?.Worksheets;

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (value)
                    Show();
                else
                    window?.Hide();
            }
        }

        void Show()
        {
            if (window == null)
            {
                window = new Form { Text = "Excel", Width = 800, Height = 500 };
                var grid = new DataGridView { Name = "cells", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
                window.Controls.Add(grid);
            }
            Refresh();
            window.Show();
        }

        internal void Refresh()
        {
            if (window == null || ActiveWorkbook == null)
                return;
            var grid = (DataGridView)window.Controls[0];
            Worksheet sheet = ActiveWorkbook.Worksheets[1];
            int rows = sheet.values.Keys.Select(k => k.Item1).DefaultIfEmpty(0).Max();
            int cols = sheet.values.Keys.Select(k => k.Item2).DefaultIfEmpty(0).Max();
            grid.Columns.Clear();
            for (int c = 1; c <= cols; c++)
                grid.Columns.Add("c" + c, ((char)('A' + (c - 1) % 26)).ToString());
            for (int r = 1; r <= rows; r++)
                grid.Rows.Add(Enumerable.Range(1, cols).Select(c => sheet.Value(r, c)).ToArray());
        }
    }

    public class Workbooks : IEnumerable<Workbook>
    {
        internal Workbooks(Application app)
        {
            this.app = app;
        }

        readonly Application app;
        readonly List<Workbook> books = new List<Workbook>();

        /// <summary>A new workbook with one empty sheet.</summary>
        public Workbook Add(object template)
        {
            // The template argument is ignored, so the workbook always gets one empty sheet,
            // whereas Excel can build it from a template file or a template type.
            var book = new Workbook(app);
            books.Add(book);
            app.Refresh();
            return book;
        }

        public int Count => books.Count;
        public IEnumerator<Workbook> GetEnumerator() => books.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => books.GetEnumerator();
    }

    public class Workbook : _Workbook
    {
        internal Workbook(Application app)
        {
            Application = app;
            Worksheets = new Sheets(this);
        }

        public Application Application { get; }
        public Sheets Worksheets { get; }
    }

    public class Sheets
    {
        internal Sheets(Workbook book)
        {
            sheets.Add(new Worksheet(book));
        }

        readonly List<Worksheet> sheets = new List<Worksheet>();

        /// <summary>Sheets are numbered from 1.</summary>
        public Worksheet this[int index] => sheets[index - 1];
        public int Count => sheets.Count;
    }

    public class Worksheet
    {
        internal Worksheet(Workbook book)
        {
            this.book = book;
            Cells = new CellIndexer(this);
            Range = new RangeIndexer(this);
        }

        readonly Workbook book;
        internal readonly Dictionary<Tuple<int, int>, object> values = new Dictionary<Tuple<int, int>, object>();

        /// <summary>Cells[row, column]: reading gives the cell's range, writing sets its value.</summary>
        public CellIndexer Cells { get; }
        /// <summary>Range[cell, cell]: the block between two cells.</summary>
        public RangeIndexer Range { get; }

        /// <summary>The value of a cell (rows and columns from 1), or null.</summary>
        public object Value(int row, int column) => values.TryGetValue(Tuple.Create(row, column), out object v) ? v : null;

        internal void Set(int row, int column, object value)
        {
            if (value == null)
                values.Remove(Tuple.Create(row, column));
            else
                values[Tuple.Create(row, column)] = value;
            book.Application.Refresh();
        }
    }

    public class CellIndexer
    {
        internal CellIndexer(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        readonly Worksheet sheet;

        public object this[int row, int column]
        {
            get => new Range(sheet, row, column, row, column);
            set => sheet.Set(row, column, value);
        }
    }

    public class RangeIndexer
    {
        internal RangeIndexer(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        readonly Worksheet sheet;

        public Range this[object first, object last]
        {
            get
            {
                // Both corners must be Range objects here, and an address string such as A1, which
                // Excel accepts, fails the cast.
                var a = (Range)first; var b = (Range)last;
                return new Range(sheet, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column), Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastColumn, b.LastColumn));
            }
        }
    }

    public class Range
    {
        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            this.sheet = sheet; Row = row; Column = column; LastRow = lastRow; LastColumn = lastColumn;
        }

        readonly Worksheet sheet;
        public int Row { get; }
        public int Column { get; }
        internal int LastRow { get; }
        internal int LastColumn { get; }

        public object Value2
        {
            // Only the top-left cell is read or written, even for a block, whereas Excel gives and
            // takes a two-dimensional array for a range of several cells.
            get => sheet.Value(Row, Column);
            set => sheet.Set(Row, Column, value);
        }

        public void ClearContents()
        {
            for (int r = Row; r <= LastRow; r++)
                for (int c = Column; c <= LastColumn; c++)
                    sheet.Set(r, c, null);
        }
    }
}
