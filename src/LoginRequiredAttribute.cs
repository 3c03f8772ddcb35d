using System;
using System.Web.Mvc;

namespace RalteRex
{
    // A page that reads Session["user"] with no one logged in fails on the null; send the visitor to the login page.
    public class LoginRequiredAttribute : FilterAttribute, IExceptionFilter
    {
        public void OnException(ExceptionContext filterContext)
        {
            if (filterContext.Exception is NullReferenceException && filterContext.HttpContext.Session["user"] == null)
            {
                filterContext.Result = new RedirectResult("~/Home/login");
                filterContext.ExceptionHandled = true;
            }
        }
    }
}
