/*
 * Holds a hospital with its city and coordinates, which may be null.
 */
using System;

namespace RalteRex.Models
{
    public class Hospital
    {
        public int Id { get; set; }
        public String Name { get; set; }
        public Double? longitude { get; set; }
        public Double? latitude { get; set; }
        public string city { get; set; }
    }
}
