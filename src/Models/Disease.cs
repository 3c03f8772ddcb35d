/*
 * Disease entity read by the home page, which shows the first row. multiImage also binds one from
 * request values. DateUpdated is kept as a string rather than a date type.
 */
using System;
using System.Web;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace RalteRex.Models
{
    /// <summary>
    /// Pins the table name instead of the one the context would derive by convention.
    /// </summary>
    [Table("Disease")]
    public class Disease
    {
        [Key]

        public int Id { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }
        public String DateUpdated { get; set; }

    }
}
