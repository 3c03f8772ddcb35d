/*
 * Tests the patient side of the site: sign-up and login, the user-name check, doctor lists by fee
 * and by fee range, booking, updating details, feedback and contact, and the route page. Most
 * tests sign up a fresh patient through Site.NewPatient, which leaves the client logged in.
 * Doctors get unique names, so rows left by other tests do not disturb the order and presence
 * checks.
 */
using System.Text.RegularExpressions;

public class PatientTests
{
    [Fact]
    public void SignUpWithPhotoThenLoginShowsThePatientsHomeAndPhoto()
    {
        var site = new Site();
        var home = site.NewPatient();
        Assert.Contains("<h2>Welcome Pat", home);
        var id = Regex.Match(home, @"/Patient/FeedBack/(\d+)").Groups[1].Value;
        // The regex captures fname, because NewPatient uses the last name Y. The one photo sent
        // holds fname + "0".
        Assert.Equal(Regex.Match(home, "Welcome (.*) Y<").Groups[1].Value + "0", site.Get("image/pat/" + id + ".jpg"));
    }

    [Fact]
    public void CheckUserNameAnswersWhetherTheNameIsTaken()
    {
        var site = new Site();
        // A name already used by a doctor must be reported as taken, with the plain text true.
        Assert.Equal("true", site.Get("Patient/CheckUserName?userName=" + Site.NewDoctor()));
        Assert.Equal("false", site.Get("Patient/CheckUserName?userName=" + Site.Unique("Free")));
    }

    [Fact]
    public void DoctorsByFeeAndInTheFeeRange()
    {
        var cheap = Site.NewDoctor(fee: 150);
        var middle = Site.NewDoctor(fee: 250);
        var dear = Site.NewDoctor(fee: 350);
        var site = new Site();
        // Bounds 150 and 350. Doc2 must order the doctors by ascending fee. Doc3 must keep only
        // the 250 fee, so both bounds themselves are left out.
        site.NewPatient(150, 350);
        var byFee = site.Get("Patient/Doc2");
        Assert.True(byFee.IndexOf(cheap) < byFee.IndexOf(middle) && byFee.IndexOf(middle) < byFee.IndexOf(dear));
        var inRange = site.Get("Patient/Doc3");
        Assert.Contains(middle, inRange);
        Assert.DoesNotContain(cheap, inRange);
        Assert.DoesNotContain(dear, inRange);
    }

    [Fact]
    public void BookingShowsInAppointmentsAndCountsOnceADay()
    {
        var doctor = Site.NewDoctor();
        var id = Site.DoctorId(doctor).ToString();
        var site = new Site();
        site.NewPatient();
        Assert.Contains("name=\"DID\" value=\"" + id + "\"", site.Get("Patient/Doc1"));
        site.Post("Patient/SaveApp", "DID", id);
        // The second booking of the same doctor on the same day must not add an appointment. The
        // assertions below expect one listed appointment and a count of 1 in the doctor's Doc1
        // row.
        site.Post("Patient/SaveApp", "DID", id);
        Assert.Single(Regex.Matches(site.Get("Patient/AppointmentDetail"), "/Doctor/Profile/" + id + "\""));
        Assert.Contains("<td>1</td><td><form method=\"post\" action=\"/Patient/SaveApp\"><input type=\"hidden\" name=\"DID\" value=\"" + id + "\"", site.Get("Patient/Doc1"));
    }

    [Fact]
    public void UpdateChangesTheDetailsAndThePassword()
    {
        var site = new Site();
        site.NewPatient();
        // The update form is fetched by POST here and must show the address the patient signed up
        // with.
        Assert.Contains("value=\"2 Rd Town\"", site.Post("Patient/View4Update"));
        var name = Site.Unique("New");
        Assert.Contains("Welcome " + name, site.Post("Patient/UpdateOccure", "Name", name, "Password", "pw2", "City", "Elsewhere", "first", "1", "last", "2"));
        Assert.Contains("Welcome " + name, new Site().Login(name, "pw2"));
        // Neither the Patients row nor the Status row may hold pw2 as it was typed.
        Assert.Equal("0", Site.Sql("select count(*) from \"Patients\" p, \"Status\" s where p.\"Name\" = :'v' and s.\"User\" = :'v' and 'pw2' in (p.\"Password\", s.\"Pass\")", name));
        // After the update, the old password must be refused.
        Assert.Contains("The name or password is wrong.", new Site().Login(name, "pw"));
    }

    [Fact]
    public void FeedbackShowsOnTheHomePageAndContactIsStored()
    {
        var site = new Site();
        var name = Regex.Match(site.NewPatient(), "Welcome (.*)</h2>").Groups[1].Value;
        var text = Site.Unique("Thanks");
        site.Post("Patient/SaveFeedback", "Message", text);
        // Address is where the feedback post landed after its redirects, and its query must not
        // carry the password.
        Assert.DoesNotContain("Password", site.Address!.Query);
        Assert.Contains(name + ": " + text, site.Get(""));
        site.Post("Patient/SaveContact", "name", name, "Email", "p@x", "Message", text);
        Assert.Equal("1", Site.Sql("select count(*) from \"Contacts\" where \"Message\" = :'v'", text));
    }

    [Fact]
    public void RouteNamesTheAddressAndTheChosenClinic()
    {
        var clinic = Site.Unique("Clinic");
        Site.NewDoctor(clinic: clinic);
        var site = new Site();
        site.NewPatient();
        // Doc must offer the new doctor's clinic as a nameC input, which Route takes to name the
        // destination.
        Assert.Contains("name=\"nameC\" value=\"" + clinic + "\"", site.Get("Patient/Doc"));
        Assert.Contains("Route from your address, 2 Rd Town, to the clinic " + clinic + ".", site.Post("Patient/Route", "nameC", clinic));
    }
}
