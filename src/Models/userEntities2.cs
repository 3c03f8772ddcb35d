/*
 * Entity Framework Core context over a PostgreSQL database through Npgsql, with one DbSet per
 * table the site reads or writes. Each new context reads the connection string named userEntities2
 * from the application's configuration when it is configured.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace RalteRex.Models
{
    public class userEntities2 : DbContext
    {
        public DbSet<Admin> Admins { get; set; }
        public DbSet<Appointment> Appointments { get; set; }
        public DbSet<Clinic> Clinics { get; set; }
        public DbSet<Contact> Contacts { get; set; }
        public DbSet<Disease> Diseases { get; set; }
        public DbSet<Doctor> Doctors { get; set; }
        public DbSet<Feedback> Feedbacks { get; set; }
        public DbSet<Hospital> Hospitals { get; set; }
        public DbSet<Patient> Patients { get; set; }
        public DbSet<Status> Status { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // If no connection string named userEntities2 exists, the indexer returns null and
            // reading ConnectionString throws NullReferenceException.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["userEntities2"].ConnectionString);
        }
    }
}
