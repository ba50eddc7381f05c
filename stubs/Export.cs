// Small working replacement for the Syncfusion grid export library (Syncfusion.EJ.Export,
// Syncfusion.XlsIO, Syncfusion.JavaScript.Models), which no registry here serves. It holds only
// what DefaultController calls; NPOI writes the .xlsx and .docx files and PdfPig the PDF.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Syncfusion.JavaScript.Models
{
    /// <summary>The grid's model as the page posts it; the export reads only its columns.</summary>
    public class GridProperties
    {
        public List<Column> Columns { get; set; } = new List<Column>();
    }

    public class Column
    {
        public string Field { get; set; }
        public string HeaderText { get; set; }
    }
}

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel2010 }
}

namespace Syncfusion.EJ.Export
{
    using Syncfusion.JavaScript.Models;
    using Syncfusion.XlsIO;

    public class GridExcelExport
    {
        public string FileName { get; set; }
        /// <summary>
        /// Nothing in this stub reads Excelversion, so every export comes out as an .xlsx workbook,
        /// whereas Syncfusion's export uses the version to choose the file format, such as an .xls
        /// file for Excel 97 to 2003.
        /// </summary>
        public ExcelVersion Excelversion { get; set; }
        /// <summary>Kept as a setting; the replacement draws no themes.</summary>
        public string Theme { get; set; }
    }

    public class GridWordExport
    {
        public string FileName { get; set; }
        public string Theme { get; set; }
    }

    public class GridPdfExport
    {
        public string FileName { get; set; }
        public string Theme { get; set; }
    }

    static class GridTable
    {
        /// <summary>
        /// The header texts (the field where a column has none), then one row a data item holding the
        /// value of each column's field, read by property name, in the columns' order.
        /// </summary>
        public static List<object[]> Rows(GridProperties grid, IEnumerable dataSource)
        {
            var rows = new List<object[]> { grid.Columns.Select(c => (object)(c.HeaderText ?? c.Field)).ToArray() };
            foreach (var item in dataSource)
                rows.Add(grid.Columns.Select(c => item.GetType().GetProperty(c.Field ?? "")?.GetValue(item)).ToArray());
            return rows;
        }

        public static FileContentResult File(byte[] content, string contentType, string fileName)
        {
            return new FileContentResult(content, contentType) { FileDownloadName = fileName };
        }
    }

    public class ExcelExport
    {
        public ActionResult Export(GridProperties grid, IEnumerable dataSource, GridExcelExport settings)
        {
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet();
            var rows = GridTable.Rows(grid, dataSource);
            for (int r = 0; r < rows.Count; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    var value = rows[r][c];
                    if (value is int or long or double or float or decimal)
                        row.CreateCell(c).SetCellValue(System.Convert.ToDouble(value));
                    else
                        row.CreateCell(c).SetCellValue(value?.ToString());
                }
            }
            var stream = new MemoryStream();
            workbook.Write(stream);
            return GridTable.File(stream.ToArray(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", settings.FileName);
        }
    }

    public class WordExport
    {
        public ActionResult Export(GridProperties grid, IEnumerable dataSource, GridWordExport settings)
        {
            var document = new XWPFDocument();
            var rows = GridTable.Rows(grid, dataSource);
            var table = document.CreateTable(rows.Count, grid.Columns.Count);
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    table.GetRow(r).GetCell(c).SetText(rows[r][c]?.ToString() ?? "");
            var stream = new MemoryStream();
            document.Write(stream);
            return GridTable.File(stream.ToArray(), "application/vnd.openxmlformats-officedocument.wordprocessingml.document", settings.FileName);
        }
    }

    public class PdfExport
    {
        public ActionResult Export(GridProperties grid, IEnumerable dataSource, GridPdfExport settings)
        {
            const double margin = 40, lineHeight = 16, fontSize = 10;
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = null;
            double y = 0;
            // Each row is written as plain text in equal-width columns, with no borders, shading
            // or header styling, unlike Syncfusion's PDF export, which draws a formatted table.
            foreach (var row in GridTable.Rows(grid, dataSource))
            {
                if (page == null || y < margin)
                {
                    page = builder.AddPage(PageSize.A4);
                    y = page.PageSize.Height - margin;
                }
                double width = (page.PageSize.Width - 2 * margin) / row.Length;
                for (int c = 0; c < row.Length; c++)
                    page.AddText(row[c]?.ToString() ?? "", fontSize, new PdfPoint(margin + c * width, y), font);
                y -= lineHeight;
            }
            return GridTable.File(builder.Build(), "application/pdf", settings.FileName);
        }
    }
}
