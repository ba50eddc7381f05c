/*
 * Serves a grid page and a JSON lookup over one in-memory list of orders shared by the whole
 * process. GridFeatures fills that static list with fourteen fixed orders if it is empty, builds a
 * six-entry employee list for the current request, and hands both to the view through ViewBag.
 * GetData filters the shared list by employee ID and returns the matches as JSON. Both actions
 * lock the list before touching it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;

namespace SyncfusionASPNETCoreApplication1.Controllers
{
    public class GridController : Controller
    {
        /// <summary>
        /// Static, so every controller instance and request sees the same list for the life of the
        /// process.
        /// </summary>
        public static List<OrderDetails> order = new List<OrderDetails>();
        /// <summary>
        /// Instance field, so it starts empty on each new controller instance and holds only the
        /// six IDs added by GridFeatures.
        /// </summary>
        public List<Employee> dropdowndata= new List<Employee>();
        public ActionResult GridFeatures()
        {
            // Fill the shared list only while it is empty; otherwise every page load would append
            // the fourteen orders again. The lock keeps simultaneous first loads from each filling it.
            lock (order)
            if(order.Count()==0)
            BindDataSource();
            // IDs 3 and 5 are left out, and no seeded order uses them; every listed ID matches at
            // least one order.
            dropdowndata.Add(new Employee(1));
            dropdowndata.Add(new Employee(2));
            dropdowndata.Add(new Employee(4));
            dropdowndata.Add(new Employee(6));
            dropdowndata.Add(new Employee(7));
            dropdowndata.Add(new Employee(8));
            ViewBag.data = dropdowndata;
            ViewBag.datasource = order;
            return View();
        }

        /// <summary>
        /// Appends without clearing or locking, so callers must hold the lock on order and check
        /// that it is empty first. OrderID runs from 10001 to 10014, and CustomerID BOLID appears
        /// twice.
        /// </summary>
        public void BindDataSource()
        {
            int code = 10000;
            order.Add(new OrderDetails(code + 1, "ALFKI", 1, 2.3, "Berlin"));
            order.Add(new OrderDetails(code + 2, "ANATR", 1, 3.3, "Madrid"));
            order.Add(new OrderDetails(code + 3, "BSSBA", 2, 4.3, "Cholchester"));
            order.Add(new OrderDetails(code + 4, "BLONP", 2, 5.3, "Marseille"));
            order.Add(new OrderDetails(code + 5, "WARTH", 4, 6.3, "Tsawassen"));
            order.Add(new OrderDetails(code + 6, "ANTON", 1, 2.3, "Berlin"));
            order.Add(new OrderDetails(code + 7, "FOLKO", 6, 3.3, "Madrid"));
            order.Add(new OrderDetails(code + 8, "TWASS", 7, 4.3, "Cholchester"));
            order.Add(new OrderDetails(code + 9, "RKWAT", 8, 5.3, "Marseille"));
            order.Add(new OrderDetails(code + 10, "BOLID", 2, 6.3, "Tsawassen"));
            order.Add(new OrderDetails(code + 11, "ZLONP", 6, 3.3, "Madrid"));
            order.Add(new OrderDetails(code + 12, "CNAR", 7, 4.3, "Cholchester"));
            order.Add(new OrderDetails(code + 13, "HANAR", 7, 5.3, "Marseille"));
            order.Add(new OrderDetails(code + 14, "BOLID", 2, 6.3, "Tsawassen"));
        }
        /// <summary>
        /// Before GridFeatures has filled the list, any ID returns an empty array. For example, ID
        /// 2 returns orders 10003, 10004, 10010 and 10014. An order whose EmployeeID is null never
        /// matches.
        /// </summary>
        public ActionResult GetData(int ID)
        {
            List<OrderDetails> data;
            lock (order)
            data = order.Where(c => c.EmployeeID == ID).ToList();
            return Json(data);
        }

public class OrderDetails
    { 
        public OrderDetails()
        {

        }
        /// <summary>
        /// The parameter names match the property names, so the this prefix is what makes each
        /// assignment target the property.
        /// </summary>
        public OrderDetails(int OrderID,string CustomerId,int EmployeeId,double Freight,string ShipCity)
        {
            this.OrderID = OrderID;
            this.CustomerID = CustomerId;
            this.EmployeeID = EmployeeId;
            this.Freight = Freight;
            this.ShipCity = ShipCity;
        }
        public Nullable<int> OrderID { get; set; }
        public string CustomerID { get; set; }
        public Nullable<int> EmployeeID { get; set; }
        public Nullable<double> Freight { get; set; }
        public string ShipCity { get; set; }
    }

    public class Employee
    {
        public Employee()
        {

        }

        public Employee(int EmployeeID)
        {
            this.EmployeeID = EmployeeID;

        }

        public int EmployeeID { get; set; }
    }   
    }
}
