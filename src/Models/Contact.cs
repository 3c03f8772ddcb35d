/*
 * Message from the patient contact form, filled by SaveContact from the request fields.
 */
using System;
using System.Web;

namespace RalteRex.Models
{
    public class Contact
    {
        public int Id { get; set; }
        public String name { get; set; }
        public String Email { get; set; }
        public String Message { get; set; }
    }
}
