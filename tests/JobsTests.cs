/*
 * Starts the web app in memory and drives it over HTTP, checking the orders JSON, the three grid
 * exports and the grid and dropdown screens with their JSON feeds. Each export test posts the same
 * grid model as a form field and reads the returned file back with the library that writes that
 * format: NPOI for the workbook and the Word document, PdfPig for the PDF. The class fixture
 * shares one application factory across the tests, and each test builds its own client from it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using UglyToad.PdfPig;
using Xunit;

namespace SyncfusionASPNETCoreApplication1.Tests
{
    public class JobsTests : IClassFixture<WebApplicationFactory<Program>>
    {
        // The last column has no header text, so the export heads it with its field.
        const string GridModel = "{\"columns\":[{\"field\":\"OrderID\",\"headerText\":\"Order ID\"},{\"field\":\"ShipCity\",\"headerText\":\"Ship City\"},{\"field\":\"CustomerID\"}]}";
        readonly HttpClient client;

        public JobsTests(WebApplicationFactory<Program> factory) => client = factory.CreateClient();

        async Task<JsonElement> GetJson(string url) => JsonDocument.Parse(await client.GetStringAsync(url)).RootElement;

        async Task<byte[]> Export(string action, string fileName)
        {
            var response = await client.PostAsync("/api/Default/" + action,
                new FormUrlEncodedContent(new Dictionary<string, string> { ["GridModel"] = GridModel }));
            response.EnsureSuccessStatusCode();
            // FileContentResult sends FileDownloadName in the Content-Disposition header, so this
            // checks the file name that the export's settings carried.
            Assert.Equal(fileName, response.Content.Headers.ContentDisposition.FileName);
            return await response.Content.ReadAsByteArrayAsync();
        }

        [Fact]
        public async Task ListsTheOrders()
        {
            var json = await GetJson("/api/Default");
            Assert.Equal(45, json.GetProperty("count").GetInt32());
            Assert.Equal(45, json.GetProperty("result").GetArrayLength());
            // OrderID keeps its C# spelling in the JSON because Program turns off the camel-case
            // naming policy.
            Assert.Equal(10001, json.GetProperty("result")[0].GetProperty("OrderID").GetInt64());
        }

        [Fact]
        public async Task ExportsToExcel()
        {
            var sheet = new XSSFWorkbook(new MemoryStream(await Export("ExcelExport", "Export.xlsx"))).GetSheetAt(0);
            // The third column has no header text, so GridTable.Rows heads it with its field,
            // CustomerID.
            Assert.Equal(new[] { "Order ID", "Ship City", "CustomerID" }, sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
            // OrderID is a number, so ExcelExport writes it as a numeric cell and it is read back
            // as a double.
            Assert.Equal(10001, sheet.GetRow(1).GetCell(0).NumericCellValue);
            Assert.Equal("Berlin", sheet.GetRow(1).GetCell(1).StringCellValue);
            // Row 0 holds the headers, so the 45 orders fill rows 1 to 45, and row 45 is the last
            // order.
            Assert.Equal(10045, sheet.GetRow(45).GetCell(0).NumericCellValue);
            Assert.Equal("BOLID", sheet.GetRow(45).GetCell(2).StringCellValue);
        }

        [Fact]
        public async Task ExportsToWord()
        {
            var table = new XWPFDocument(new MemoryStream(await Export("WordExport", "Export.docx"))).Tables[0];
            // The table is 46 rows: one header row plus one row for each of the 45 orders.
            Assert.Equal(46, table.NumberOfRows);
            Assert.Equal(new[] { "Order ID", "Ship City", "CustomerID" }, table.GetRow(0).GetTableCells().Select(c => c.GetText()));
            Assert.Equal(new[] { "10001", "Berlin", "ALFKI" }, table.GetRow(1).GetTableCells().Select(c => c.GetText()));
            Assert.Equal(new[] { "10045", "Tsawassen", "BOLID" }, table.GetRow(45).GetTableCells().Select(c => c.GetText()));
        }

        [Fact]
        public async Task ExportsToPdf()
        {
            using var pdf = PdfDocument.Open(await Export("PdfExport", "Export.pdf"));
            // A new page starts once y falls below the margin. On an A4 page about 842 points
            // high, the first line sits at about 802, and 16-point steps down to 40 give room for
            // 48 rows, so all 46 fit on one page. Joining the text of every page keeps the check
            // valid however the rows split.
            var text = string.Concat(pdf.GetPages().Select(p => p.Text));
            foreach (var expected in new[] { "Order ID", "Ship City", "CustomerID", "10001", "ALFKI", "10045", "Tsawassen" })
                Assert.Contains(expected, text);
        }

        [Fact]
        public async Task ShowsTheGridScreenThenOneEmployeesOrders()
        {
            var page = await client.GetStringAsync("/Grid/GridFeatures");
            Assert.Contains("BSSBA", page);
            Assert.Contains("HANAR", page);
            foreach (var id in new[] { 1, 2, 4, 6, 7, 8 })
                Assert.Contains($"<option>{id}</option>", page);

            // Employee 7 has exactly these three orders, listed in this order.
            var orders = await GetJson("/Grid/GetData?ID=7");
            Assert.Equal(new[] { 10008, 10012, 10013 }, orders.EnumerateArray().Select(o => o.GetProperty("OrderID").GetInt32()));
            // ID 3 is not among the listed options, and it gives an empty array rather than an
            // error.
            Assert.Equal(0, (await GetJson("/Grid/GetData?ID=3")).GetArrayLength());
        }

        [Fact]
        public async Task ShowsTheDropdownScreen()
        {
            var page = await client.GetStringAsync("/Dropdownlist/DropdownlistFeatures");
            Assert.Contains("<select id=\"group\">", page);
            Assert.Contains("<select id=\"country\">", page);
        }

        [Fact]
        public async Task GivesTheCountriesOfOneGroup()
        {
            var countries = await GetJson("/Dropdownlist/DataSource?option=3");
            // Each country's text and value are joined into one string, so a single sequence
            // compare checks both fields and their order.
            Assert.Equal(new[] { "Finland:17", "India:18", "Malaysia:19" },
                countries.EnumerateArray().Select(c => c.GetProperty("text").GetString() + ":" + c.GetProperty("value").GetInt32()));
            // A group number with no countries gives an empty array.
            Assert.Equal(0, (await GetJson("/Dropdownlist/DataSource?option=5")).GetArrayLength());
        }
    }
}
