/*
 * Registers error handling and LoginRequiredAttribute as global filters, applied to every MVC
 * action.
 */
using System.Web.Mvc;

namespace RalteRex
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
            filters.Add(new LoginRequiredAttribute());
        }
    }
}
