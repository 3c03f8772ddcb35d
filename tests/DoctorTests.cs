/*
 * Tests the doctor side of the site: sign-up through Site.NewDoctor, the profile and photo,
 * updating details, seeing a patient's appointment, and storing feedback and contact messages.
 * Several checks read the database directly through Site.Sql, which passes one value that the
 * query quotes as :'v'. Results come back as the text psql prints, so counts are compared as
 * strings such as "1".
 */
using System.Net;
using System.Text.RegularExpressions;

public class DoctorTests
{
    private static string Count(string table)
    {
        // The table name is double-quoted because the tables have mixed-case names, which
        // PostgreSQL would otherwise fold to lower case.
        return Site.Sql("select count(*) from \"" + table + "\"");
    }

    [Fact]
    public void SignUpAddsEachNewClinicAndHospitalOnce()
    {
        var clinic = Site.Unique("Clinic");
        var hospital = Site.Unique("Hospital");
        Site.NewDoctor(clinic: clinic, hospital: hospital);
        // The second doctor reuses the clinic, so the count below proves that no second Clinics
        // row is added.
        Site.NewDoctor(clinic: clinic);
        Assert.Equal("1", Site.Sql("select count(*) from \"Clinics\" where \"Name\" = :'v'", clinic));
        Assert.Equal("1", Site.Sql("select count(*) from \"Hospitals\" where \"Name\" = :'v'", hospital));
        var clinics = Count("Clinics");
        var hospitals = Count("Hospitals");
        // NewDoctor's defaults give an empty clinic and hospital, and these must add no row to
        // either table.
        var doctor = Site.NewDoctor();
        Assert.Equal(clinics, Count("Clinics"));
        Assert.Equal(hospitals, Count("Hospitals"));
        Assert.Contains("<h2>Welcome " + doctor, new Site().Login(doctor, "pw"));
        // Login with pw works, yet neither the Doctors row nor the Status row may hold pw as it
        // was typed.
        Assert.Equal("0", Site.Sql("select count(*) from \"Doctors\" d, \"Status\" s where d.\"Name\" = :'v' and s.\"User\" = :'v' and 'pw' in (d.\"Password\", s.\"Pass\")", doctor));
    }

    [Fact]
    public void ProfileShowsTheDoctorAndPhoto()
    {
        var doctor = Site.NewDoctor(clinic: "Heart", fee: 420);
        var site = new Site();
        var id = Site.DoctorId(doctor);
        Assert.Contains("/Doctor/Profile/" + id, site.Login(doctor, "pw"));
        Assert.Contains("Clinic Heart, hospital , fee 420", site.Get("Doctor/Profile/" + id));
        // The single photo holds fname + "0", and NewDoctor returns fname + " X", so replacing "
        // X" with "0" gives the photo's body.
        Assert.Equal(doctor.Replace(" X", "0"), site.Get("image/doc/" + id + ".jpg"));
    }

    [Fact]
    public void UpdateChangesTheDetailsAndLogin()
    {
        var site = new Site();
        var doctor = Site.NewDoctor();
        var id = Site.DoctorId(doctor).ToString();
        site.Login(doctor, "pw");
        var page = site.Get("Doctor/View4Update");
        Assert.Contains("value=\"1 St Town\"", page);
        // The update form carries the stored password value. Posting it back unchanged must leave
        // login with pw working, which matches PasswordHash.HashIfChanged keeping the stored
        // value.
        var stored = WebUtility.HtmlDecode(Regex.Match(page, "name=\"Password\"[^>]*value=\"([^\"]*)\"").Groups[1].Value);
        site.Post("Doctor/UpdateOccure", "Name", doctor, "Password", stored, "Clinic", "Eye");
        Assert.Contains("Welcome " + doctor, new Site().Login(doctor, "pw"));
        var name = Site.Unique("New");
        // This post includes the Id, so the new name and pw2 must take effect and the answer is
        // the doctor's home page.
        Assert.Contains("Welcome " + name, site.Post("Doctor/UpdateOccure", "Id", id, "Name", name, "Password", "pw2", "Clinic", "Eye"));
        Assert.Contains("Welcome " + name, new Site().Login(name, "pw2"));
    }

    [Fact]
    public void AppointmentShowsInTheDoctorsList()
    {
        var doctor = Site.NewDoctor();
        var patient = new Site();
        // Reads the patient's id from the FeedBack link on the patient's home page.
        var patientId = Regex.Match(patient.NewPatient(), @"/Patient/FeedBack/(\d+)").Groups[1].Value;
        patient.Post("Patient/SaveApp", "DID", Site.DoctorId(doctor).ToString());
        var site = new Site();
        site.Login(doctor, "pw");
        Assert.Contains("<td>" + patientId + "</td>", site.Get("Doctor/AppointmentDetail"));
    }

    [Fact]
    public void FeedbackAndContactAreStored()
    {
        var doctor = Site.NewDoctor();
        var site = new Site();
        site.Login(doctor, "pw");
        var text = Site.Unique("Note");
        site.Post("Doctor/SaveFeedback", "Message", text);
        // The home page shows feedback as "name: message".
        Assert.Contains(doctor + ": " + text, site.Get(""));
        Assert.Contains("Welcome " + doctor, site.Post("Doctor/SaveContact", "name", doctor, "Email", "d@x", "Message", text));
        Assert.Equal("1", Site.Sql("select count(*) from \"Contacts\" where \"Message\" = :'v'", text));
    }
}
