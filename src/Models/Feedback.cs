/*
 * Holds a feedback message with its sender's name, stored in the Feedbacks set.
 */
using System;

namespace RalteRex.Models
{
    public class Feedback
    {
        public int Id { get; set; }
        public String name { get; set; }
        public String Message { get; set; }
    }
}
