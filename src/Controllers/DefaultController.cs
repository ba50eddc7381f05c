/*
 * Serves a fixed set of 45 sample orders to a grid client as JSON and turns the same rows into
 * Excel, Word or PDF downloads. Every action first calls BindDataSource to fill the order list,
 * because that list is an instance field and starts empty on each new controller instance. The
 * export actions take the grid's settings as a JSON string and deserialize them through
 * ConvertGridObject. They then pass those settings, the order list, a file name and a theme to the
 * matching Syncfusion exporter, and its result becomes the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Mvc;
using System.Collections;

using Newtonsoft.Json;
using Syncfusion.EJ.Export;
using Syncfusion.XlsIO;
using Syncfusion.JavaScript.Models;

namespace SyncfusionASPNETCoreApplication1.Controllers
{
    [Produces("application/json")]
    public class DefaultController : Controller
    {
        #region binding order object
        /// <summary>
        /// Row type whose public properties are the fields serialized by Get and handed to each
        /// exporter.
        /// </summary>
        public class Orders
        {
            public Orders() { }

            public Orders(long OrderId, String CustomerId, int EmployeeId, double Freight, DateTime OrderDate, String ShipCity)
            {
                this.OrderID = OrderId;
                this.CustomerID = CustomerId;
                this.EmployeeID = EmployeeId;
                this.Freight = Freight;
                this.OrderDate = OrderDate;
                this.ShipCity = ShipCity;
            }

            public long OrderID { get; set; }
            public string CustomerID { get; set; }
            public int EmployeeID { get; set; }
            public double Freight { get; set; }
            public DateTime OrderDate { get; set; }
            public string ShipCity { get; set; }

        }
        #endregion

        /// <summary>
        /// Filled by BindDataSource, and holds rows only for the life of this controller instance.
        /// </summary>
        List<Orders> order = new List<Orders>();

        #region binding order object
        void BindDataSource()
        {
            // The Count check keeps a second call on the same instance from adding the rows again.
            if (order.Count == 0)
            {
                int codes = 10000;
                // Nine passes of five rows give 45 orders. codes grows by 5 each pass, so pass 1
                // yields IDs 10001 to 10005, pass 2 yields 10006 to 10010, and pass 9 yields 10041
                // to 10045. Freight scales with i, so ALFKI's freight runs 2.3, 4.6, 6.9 and so
                // on.
                for (int i = 1; i < 10; i++)
                {
                    order.Add(new Orders(OrderId: codes + 1, CustomerId: "ALFKI", EmployeeId: i, Freight: 2.3 * i, OrderDate: new DateTime(1991, 05, 15), ShipCity: "Berlin"));
                    order.Add(new Orders(OrderId: codes + 2, CustomerId: "ANATR", EmployeeId: i + 2, Freight: 3.3 * i, OrderDate: new DateTime(1990, 04, 04), ShipCity: "Madrid"));
                    order.Add(new Orders(OrderId: codes + 3, CustomerId: "ANTON", EmployeeId: i + 1, Freight: 4.3 * i, OrderDate: new DateTime(1957, 11, 30), ShipCity: "Cholchester"));
                    order.Add(new Orders(OrderId: codes + 4, CustomerId: "BLONP", EmployeeId: i + 3, Freight: 5.3 * i, OrderDate: new DateTime(1930, 10, 22), ShipCity: "Marseille"));
                    order.Add(new Orders(OrderId: codes + 5, CustomerId: "BOLID", EmployeeId: i + 4, Freight: 6.3 * i, OrderDate: new DateTime(1953, 02, 18), ShipCity: "Tsawassen"));
                    codes += 5;
                }
            }
        }
        #endregion

        [HttpGet]
        [Route("api/Default")]
        public object Get(int id)
        {
            BindDataSource();
            var queryableData = order.AsQueryable();

            // count is taken from the same sequence as result, so it matches the number of rows
            // sent, 45 here.
            return new { result = queryableData, count = queryableData.Count() };
        }

        [HttpPost]
        [Route("api/Default/ExcelExport")]
        public IActionResult ExcelExport(string GridModel)
        {
            ExcelExport excelExport = new ExcelExport();
            BindDataSource();
            List<Orders> DataSource = order;
            // The grid settings come from the posted JSON, while the rows come from the
            // server-side list.
            GridProperties gridProperty = ConvertGridObject(GridModel);
            Syncfusion.EJ.Export.GridExcelExport gridExcelExport = new Syncfusion.EJ.Export.GridExcelExport();
            gridExcelExport.FileName = "Export.xlsx";
            // Excel2010 selects the xlsx workbook format, matching the .xlsx file name above.
            gridExcelExport.Excelversion = ExcelVersion.Excel2010;
            gridExcelExport.Theme = "flat-saffron";
            return excelExport.Export(gridProperty, DataSource, gridExcelExport);
        }

        [HttpPost]
        [Route("api/Default/WordExport")]

        public IActionResult WordExport(string GridModel)
        {
            BindDataSource();
            List<Orders> DataSource = order;
            WordExport wordExport = new WordExport();
            GridProperties gridProperty = ConvertGridObject(GridModel);
            Syncfusion.EJ.Export.GridWordExport gridWordExport = new Syncfusion.EJ.Export.GridWordExport();
            gridWordExport.FileName = "Export.docx";

            gridWordExport.Theme = "flat-saffron";
            return wordExport.Export(gridProperty, DataSource, gridWordExport);
        }

        [HttpPost]
        [Route("api/Default/PdfExport")]
        public IActionResult PdfExport(string GridModel)
        {
            BindDataSource();
            List<Orders> DataSource = order;
            // Same flow as the Excel and Word actions; only the exporter type and file name
            // differ.
            Syncfusion.EJ.Export.PdfExport pdfExport = new Syncfusion.EJ.Export.PdfExport();
            GridProperties gridProperty = ConvertGridObject(GridModel);
            Syncfusion.EJ.Export.GridPdfExport gridPdfExport = new Syncfusion.EJ.Export.GridPdfExport();
            gridPdfExport.FileName = "Export.pdf";
            gridPdfExport.Theme = "flat-saffron";
            return pdfExport.Export(gridProperty, DataSource, gridPdfExport);
        }

        /// <summary>
        /// Deserializes the posted grid model with Json.NET, so malformed JSON surfaces as a
        /// JsonException from this call.
        /// </summary>
        public GridProperties ConvertGridObject(string gridProperty)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GridProperties>(gridProperty);
        }
    }
}
