/*
 * Admin account row; HomeController.check matches its Name and pass against the login form.
 */
using System.Web;

namespace RalteRex.Models
{
    public class Admin
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string pass { get; set; }
    }
}
