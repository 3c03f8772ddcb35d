/*
 * Holds a doctor's account, profile, location, fee and appointment count as an entity, which
 * userEntities2 exposes as its Doctors set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace RalteRex.Models
{
    public class Doctor
    {
        public int Id { get; set; }
        public String Name { get; set; }
        public String Password { get; set; }
        public String Email { get; set; }
        public String sex { get; set; }
        public int month { get; set; }
        public int day { get; set; }
        public int year { get; set; }
        public String Telephone_ { get; set; }
        public String City { get; set; }
        /// <summary>
        /// During MVC model binding, an empty Hospital or Clinic posted by a form stays an empty
        /// string instead of becoming null; the profile test shows an empty hospital as "hospital ,
        /// fee".
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Hospital { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Clinic { get; set; }
        public Double latitude { get; set; }
        public Double longitude { get; set; }
        public int NoOfAppointments { get; set; }
        public int AppointmentFee { get; set; }
    }
}
