/*
 * Holds a patient's account, profile, location and the two bounds of an appointment fee range,
 * stored in the Patients set.
 */
using System;

namespace RalteRex.Models
{
    public class Patient
    {
        public int Id { get; set; }
        public String Name { get; set; }
        public String Password { get; set; }
        public String Email { get; set; }
        public String sex { get; set; }
        public String Desease { get; set; }
        public int month { get; set; }
        public int day { get; set; }
        public int year { get; set; }
        public String Telephone_ { get; set; }
        public String City { get; set; }
        public Double latitude { get; set; }
        public Double longitude { get; set; }
        /// <summary>
        /// first and last bound the fee range: the tests sign a patient up with 150 and 350 and
        /// expect Doc3 to list a 250 fee but neither 150 nor 350.
        /// </summary>
        public int first { get; set; }
        public int last { get; set; }
    }
}
