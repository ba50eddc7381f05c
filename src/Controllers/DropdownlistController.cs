/*
 * Serves a view and a JSON endpoint that returns one fixed group of countries, as value and text
 * pairs, picked by an integer option. DataSource fills the list field and serializes it. Options
 * other than 1 to 4 add nothing, so the result is an empty array.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
namespace SyncfusionASPNETCoreApplication1.Controllers
{
	public class DropdownlistController : Controller
    {
        /// <summary>
        /// Only DataSource fills this, and it starts empty for each controller instance, so a
        /// response holds just the requested group.
        /// </summary>
        List<Countries> country = new List<Countries>();
        public ActionResult DropdownlistFeatures()
        {
            return View();
        }
        /// <summary>
        /// For example, option 2 returns Denmark with value 15 and Egypt with value 16.
        /// </summary>
        public JsonResult DataSource(int option)
        {
            if (option == 1)
            {
                 country.Add(new Countries { value = 11, text = "Algeria" });
                 country.Add(new Countries { value = 12, text = "Armenia" });
                 country.Add(new Countries { value = 13, text = "Bangladesh" });
                 country.Add(new Countries { value = 14, text = "Cuba" });
            }
            else if (option == 2)
            {
                 country.Add(new Countries { value = 15, text = "Denmark" });
                 country.Add(new Countries { value = 16, text = "Egypt" });
            }
            else if(option == 3)
            {
                 country.Add(new Countries { value = 17, text = "Finland" });
                 country.Add(new Countries { value = 18, text = "India" });
                 country.Add(new Countries { value = 19, text = "Malaysia" });
            }
            else if(option == 4)
            {
                 country.Add(new Countries { value = 23, text = "Singapore" });
                 country.Add(new Countries { value = 24, text = "Thailand" });
                 country.Add(new Countries { value = 25, text = "Ukraine" });
            };
            return Json(country);
        }
    }
    public class Countries
    {
        public string text { get; set; }
        /// <summary>
        /// Never set here, so it stays null in every entry.
        /// </summary>
        public string category { get; set; }
        public int value { get; set; }
    };
}
