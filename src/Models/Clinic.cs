/*
 * Clinic record with a name, a city and coordinates, which are nullable and may be absent.
 */
using System;
using System.Web;

namespace RalteRex.Models
{
    public class Clinic
    {
        public int Id { get; set; }
        public String Name { get; set; }
        public Double?  longitude { get; set; }
        public Double? latitude { get; set; }
        public string city { get; set; }

    }
}
