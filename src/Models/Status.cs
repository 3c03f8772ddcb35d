/*
 * Holds a login record that pairs a user name with Pass and a Status1 value.
 */
using System;

namespace RalteRex.Models
{
    public class Status
    {
        public int Id { get; set; }
        public String User { get; set; }
        public String Pass { get; set; }
        public String Status1 { get; set; }
    }
}
