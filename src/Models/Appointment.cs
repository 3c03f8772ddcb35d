/*
 * Booking that links a patient Id and a doctor Id. SaveApp sets Number to 1 and Date to a date
 * string.
 */
using System;
using System.Web;

namespace RalteRex.Models
{
    public class Appointment
    {
        public int Id { get; set; }
        public int Number { get; set; }
        public int PatientID { get; set; }
        public int DocID { get; set; }
        
        public String Date { get; set; }
    }
}
