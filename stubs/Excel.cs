// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): Excel does not run here and no
// registry serves its interop assembly. It holds the members the add-in calls, plus Workbooks.Open and
// Workbook.SaveAs for the host's part, and does their work on a ClosedXML workbook.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlLineStyle { xlContinuous = 1 }

    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10 }

    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignLeft = -4131 }

    public enum XlVAlign { xlVAlignCenter = -4108 }

    public enum XlPattern
    {
        xlPatternNone = -4142, xlPatternHorizontal = -4128, xlPatternVertical = -4166, xlPatternDown = -4121,
        xlPatternUp = -4162, xlPatternSolid = 1, xlPatternGrid = 15, xlPatternCrissCross = 16
    }

    public enum XlCellType { xlCellTypeLastCell = 11 }

    public enum XlDirection { xlUp = -4162 }

    /// <summary>Excel's _Application: a member cannot share its class's name in C#, so Application stands here.</summary>
    public abstract class _Application
    {
        public Application Application => (Application)this;
    }

    public class Application : _Application
    {
        public bool DisplayAlerts { get; set; } = true;

        public Workbook ActiveWorkbook { get; internal set; }

        public Workbooks Workbooks => new Workbooks(this);

        /// <summary>Excel's prompt: the number typed, or false for Cancel (here an empty or non-numeric line).</summary>
        public dynamic InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null,
            object HelpFile = null, object HelpContextID = null, object Type = null)
        {
            Console.WriteLine(Prompt);
            double number;
            if (double.TryParse(Console.ReadLine(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            return false;
        }
    }

    public class Workbooks
    {
        private readonly Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public Workbook Open(string Filename)
        {
            // Each Open replaces ActiveWorkbook and keeps no list, whereas Excel leaves earlier
            // workbooks open.
            application.ActiveWorkbook = new Workbook(new XLWorkbook(Filename), Path.GetFileName(Filename));
            return application.ActiveWorkbook;
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook book;

        internal Workbook(XLWorkbook book, string name)
        {
            this.book = book;
            Name = name;
        }

        public string Name { get; }

        public dynamic ActiveSheet => new Worksheet(book.Worksheets.FirstOrDefault(sheet => sheet.TabActive) ?? book.Worksheet(1));

        public void SaveAs(string Filename)
        {
            // Name keeps the opened file's name after saving, unlike Excel, which renames the
            // workbook to the saved file.
            book.SaveAs(Filename);
        }
    }

    public class Worksheet
    {
        private readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range Cells => new Range(sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber);

        public Range Rows => Cells.Rows;

        public Range Columns => Cells.Columns;

        /// <summary>Excel's indexed property Range[Cell1, Cell2].</summary>
        public RangeIndexer Range => new RangeIndexer(this);

        public Range UsedRange
        {
            get
            {
                IXLRange used = sheet.RangeUsed(XLCellsUsedOptions.All);
                if (used == null)
                {
                    return new Range(sheet, 1, 1, 1, 1);
                }
                return new Range(sheet, used.RangeAddress.FirstAddress.RowNumber, used.RangeAddress.FirstAddress.ColumnNumber,
                    used.RangeAddress.LastAddress.RowNumber, used.RangeAddress.LastAddress.ColumnNumber);
            }
        }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            // Both arguments must be Range objects; an address string such as "A1:B2", which Excel
            // accepts, throws InvalidCastException here.
            Range first = (Range)Cell1, last = (Range)(Cell2 ?? Cell1);
            return new Range(sheet, Math.Min(first.Row, last.Row), Math.Min(first.Column, last.Column),
                Math.Max(first.Bottom, last.Bottom), Math.Max(first.Right, last.Right));
        }
    }

    public class RangeIndexer
    {
        private readonly Worksheet worksheet;

        internal RangeIndexer(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        public Range this[object Cell1, object Cell2 = null] => worksheet.get_Range(Cell1, Cell2);
    }

    public class Range
    {
        private enum Kind { Cells, Rows, Columns }

        private readonly IXLWorksheet sheet;
        private readonly Kind kind;

        internal Range(IXLWorksheet sheet, int top, int left, int bottom, int right)
            : this(sheet, top, left, bottom, right, Kind.Cells)
        {
        }

        private Range(IXLWorksheet sheet, int top, int left, int bottom, int right, Kind kind)
        {
            this.sheet = sheet;
            Row = top;
            Column = left;
            Bottom = bottom;
            Right = right;
            this.kind = kind;
        }

        public int Row { get; }

        public int Column { get; }

        internal int Bottom { get; }

        internal int Right { get; }

        private IXLRange Area => sheet.Range(Row, Column, Bottom, Right);

        private bool WholeColumns => Row == 1 && Bottom == XLHelper.MaxRowNumber;

        internal IXLStyle Style => WholeColumns ? sheet.Columns(Column, Right).Style : Area.Style;

        public Range Rows => new Range(sheet, Row, Column, Bottom, Right, Kind.Rows);

        public Range Columns => new Range(sheet, Row, Column, Bottom, Right, Kind.Columns);

        public Range Cells => new Range(sheet, Row, Column, Bottom, Right, Kind.Cells);

        public int Count
        {
            get
            {
                int rows = Bottom - Row + 1, columns = Right - Column + 1;
                return kind == Kind.Rows ? rows : kind == Kind.Columns ? columns : rows * columns;
            }
        }

        /// <summary>Cells[row, column] from the top-left cell, Rows[row], or Columns["B"] / Columns["A:C"].</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (kind == Kind.Rows)
                {
                    int row = Row + Convert.ToInt32(RowIndex) - 1;
                    return new Range(sheet, row, Column, row, Right);
                }
                if (kind == Kind.Columns)
                {
                    string[] letters = RowIndex.ToString().Split(':');
                    return new Range(sheet, Row, Column + ColumnNumber(letters[0]) - 1, Bottom, Column + ColumnNumber(letters[letters.Length - 1]) - 1);
                }
                int cellRow = Row + Convert.ToInt32(RowIndex) - 1, cellColumn = Column + ColumnNumber(ColumnIndex) - 1;
                return new Range(sheet, cellRow, cellColumn, cellRow, cellColumn);
            }
        }

        /// <summary>Excel's indexed property End[direction]: up to the last cell of the column that holds a value.</summary>
        public EndIndexer End => new EndIndexer(this);

        internal Range Up()
        {
            int row = sheet.Column(Column).CellsUsed(XLCellsUsedOptions.Contents)
                .Select(cell => cell.Address.RowNumber).Where(number => number <= Row).DefaultIfEmpty(1).Max();
            return new Range(sheet, row, Column, row, Column);
        }

        public dynamic Value2
        {
            get
            {
                // Only the top-left cell is read, while Excel returns a two-dimensional array for
                // a range of several cells.
                XLCellValue value = sheet.Cell(Row, Column).Value;
                if (value.IsBlank)
                {
                    return null;
                }
                if (value.IsText)
                {
                    return value.GetText();
                }
                if (value.IsBoolean)
                {
                    return value.GetBoolean();
                }
                return value.GetUnifiedNumber();
            }
            set
            {
                XLCellValue cellValue = XLCellValue.FromObject(value, CultureInfo.InvariantCulture);
                if (sheet.Cell(Row, Column).IsMerged())
                {
                    sheet.Cell(Row, Column).Value = cellValue;
                }
                else
                {
                    Area.Value = cellValue;
                }
            }
        }

        /// <summary>Merges the range, keeping the top-left value as Excel does; a single cell stays as it is.</summary>
        public void Merge(object Across = null)
        {
            // Across is ignored, unlike Excel, which merges row by row when it is true; other
            // values are dropped with no prompt.
            if (Row == Bottom && Column == Right)
            {
                return;
            }
            IXLAddress first = sheet.Cell(Row, Column).Address;
            foreach (IXLCell cell in Area.CellsUsed(XLCellsUsedOptions.Contents).Where(cell => !cell.Address.Equals(first)))
            {
                cell.Clear(XLClearOptions.Contents);
            }
            Area.Merge();
        }

        public Borders Borders => new Borders(this);

        public Interior Interior => new Interior(this);

        public Font Font => new Font(this);

        public dynamic ColumnWidth
        {
            get { return sheet.Column(Column).Width; }
            set { sheet.Columns(Column, Right).Width = Convert.ToDouble(value); }
        }

        public dynamic RowHeight
        {
            set { sheet.Rows(Row, Bottom).Height = Convert.ToDouble(value); }
        }

        public dynamic NumberFormat
        {
            set { Style.NumberFormat.Format = (string)value; }
        }

        public dynamic HorizontalAlignment
        {
            // Any value but centre gives left alignment; Excel's right and other alignments are
            // not kept.
            set { Style.Alignment.Horizontal = (XlHAlign)value == XlHAlign.xlHAlignCenter ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.Left; }
        }

        public dynamic VerticalAlignment
        {
            set { Style.Alignment.Vertical = XLAlignmentVerticalValues.Center; }
        }

        /// <summary>Empties the range's values, formats and merges.</summary>
        public void Clear()
        {
            Area.Clear();
        }

        /// <summary>Fits the widths of the range's columns to their text.</summary>
        public void AutoFit()
        {
            // Column widths are fitted for any range; Excel fits row heights when called on Rows.
            sheet.Columns(Column, Right).AdjustToContents();
        }

        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            // Type and Value are ignored: the last cell of the used range comes back whatever type
            // is asked.
            Range used = new Worksheet(sheet).UsedRange;
            return new Range(sheet, used.Bottom, used.Right, used.Bottom, used.Right);
        }

        internal IXLRange Edge(XlBordersIndex index)
        {
            switch (index)
            {
                case XlBordersIndex.xlEdgeTop:
                    return Area.FirstRow().AsRange();
                case XlBordersIndex.xlEdgeBottom:
                    return Area.LastRow().AsRange();
                case XlBordersIndex.xlEdgeLeft:
                    return Area.FirstColumn().AsRange();
                default:
                    return Area.LastColumn().AsRange();
            }
        }

        /// <summary>An Excel colour number (red + 256·green + 65536·blue) or a System.Drawing.Color.</summary>
        internal static XLColor ToColor(object value)
        {
            if (value is System.Drawing.Color color)
            {
                return XLColor.FromColor(color);
            }
            int number = Convert.ToInt32(value);
            return XLColor.FromArgb(number & 0xFF, (number >> 8) & 0xFF, (number >> 16) & 0xFF);
        }

        private static int ColumnNumber(object column)
        {
            return column is string letter ? XLHelper.GetColumnNumberFromLetter(letter) : Convert.ToInt32(column);
        }
    }

    public class EndIndexer
    {
        private readonly Range range;

        internal EndIndexer(Range range)
        {
            this.range = range;
        }

        /// <summary>
        /// Direction is ignored and the search finds the highest filled cell at or above this row,
        /// itself included; Excel instead moves to the top of a filled block when starting inside
        /// it.
        /// </summary>
        public Range this[XlDirection Direction] => range.Up();
    }

    public class Borders
    {
        private readonly Range range;

        internal Borders(Range range)
        {
            this.range = range;
        }

        public Border this[XlBordersIndex Index] => new Border(range, Index);

        /// <summary>Borders every cell of the range.</summary>
        public dynamic LineStyle
        {
            set
            {
                XLBorderStyleValues style = Border.ToBorderStyle(value);
                range.Style.Border.SetOutsideBorder(style).Border.SetInsideBorder(style);
            }
        }
    }

    public class Border
    {
        private readonly Range range;
        private readonly XlBordersIndex index;

        internal Border(Range range, XlBordersIndex index)
        {
            this.range = range;
            this.index = index;
        }

        /// <summary>Borders one outer edge of the range.</summary>
        public dynamic LineStyle
        {
            set
            {
                IXLBorder border = range.Edge(index).Style.Border;
                XLBorderStyleValues style = ToBorderStyle(value);
                switch (index)
                {
                    case XlBordersIndex.xlEdgeTop:
                        border.TopBorder = style;
                        break;
                    case XlBordersIndex.xlEdgeBottom:
                        border.BottomBorder = style;
                        break;
                    case XlBordersIndex.xlEdgeLeft:
                        border.LeftBorder = style;
                        break;
                    default:
                        border.RightBorder = style;
                        break;
                }
            }
        }

        internal static XLBorderStyleValues ToBorderStyle(object value)
        {
            // Dashed, double and any other style besides continuous give no border here, unlike
            // Excel.
            return (XlLineStyle)value == XlLineStyle.xlContinuous ? XLBorderStyleValues.Thin : XLBorderStyleValues.None;
        }
    }

    public class Interior
    {
        private static readonly Dictionary<int, XLFillPatternValues> Patterns = new Dictionary<int, XLFillPatternValues>
        {
            { (int)XlPattern.xlPatternNone, XLFillPatternValues.None },
            { (int)XlPattern.xlPatternHorizontal, XLFillPatternValues.DarkHorizontal },
            { (int)XlPattern.xlPatternVertical, XLFillPatternValues.DarkVertical },
            { (int)XlPattern.xlPatternDown, XLFillPatternValues.DarkDown },
            { (int)XlPattern.xlPatternUp, XLFillPatternValues.DarkUp },
            { (int)XlPattern.xlPatternSolid, XLFillPatternValues.Solid },
            { (int)XlPattern.xlPatternGrid, XLFillPatternValues.LightGrid },
            { (int)XlPattern.xlPatternCrissCross, XLFillPatternValues.LightTrellis },
        };

        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        public dynamic Color
        {
            set { range.Style.Fill.BackgroundColor = Range.ToColor(value); }
        }

        /// <summary>An XlPattern or its number.</summary>
        public dynamic Pattern
        {
            // Pattern numbers Excel accepts that are missing from the table, such as its grey and
            // checker patterns, throw KeyNotFoundException here.
            set { range.Style.Fill.PatternType = Patterns[Convert.ToInt32(value)]; }
        }
    }

    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        public dynamic Name => range.Style.Font.FontName;

        public dynamic Size
        {
            get { return range.Style.Font.FontSize; }
            set { range.Style.Font.FontSize = Convert.ToDouble(value); }
        }

        public dynamic Bold
        {
            set { range.Style.Font.Bold = (bool)value; }
        }

        public dynamic Color
        {
            set { range.Style.Font.FontColor = Range.ToColor(value); }
        }
    }
}
