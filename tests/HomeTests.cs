/// <summary>
/// Tests the public pages: the home page's disease of the day, feedback and script tag, failed
/// logins, logout, search and the About ranking.
/// </summary>
public class HomeTests
{
    [Fact]
    public void HomePageShowsTheDiseaseOfTheDayAndFeedback()
    {
        var page = new Site().Get("");
        Assert.Contains("Disease of the day: " + Site.Sql("select \"Name\" from \"Disease\" where \"Id\" = 1"), page);
        Assert.Contains("<h3>Feedback</h3>", page);
        // The site bundle must render as a plain script tag for site.js.
        Assert.Contains("<script src=\"/Scripts/site.js\"></script>", page);
    }

    [Fact]
    public void WrongPasswordAndEmptyFormLandBackOnLoginWithItsMessage()
    {
        var site = new Site();
        Assert.Contains("The name or password is wrong.", site.Login(Site.NewDoctor(), "wrong"));
        Assert.Contains("The name or password is wrong.", site.Login("", ""));
        // The message shows only after a failed check, not on a freshly opened login page.
        Assert.DoesNotContain("wrong", site.Get("Home/login"));
    }

    [Fact]
    public void LogoutShowsLoginAndClosesThePatientPages()
    {
        var site = new Site();
        site.NewPatient();
        site.Get("Patient/Doc1");
        Assert.Contains("action=\"/Home/check\"", site.Get("Home/logout"));
        // After logout, a patient page must show the login form instead of its content.
        Assert.Contains("action=\"/Home/check\"", site.Get("Patient/Doc1"));
    }

    [Fact]
    public void SearchFindsDoctorsByNameCityClinicAndHospital()
    {
        var tag = Site.Unique("");
        // One tag marks the doctor's city, clinic and hospital, so each search term matches this
        // doctor alone. The other doctor is in Town with no clinic and must never appear.
        var doctor = Site.NewDoctor("City" + tag, "Clinic" + tag, "Hospital" + tag);
        var other = Site.NewDoctor();
        var site = new Site();
        foreach (var term in new[] { doctor, "City" + tag, "Clinic" + tag, "Hospital" + tag })
        {
            var page = site.Get("Home/search1?s=" + Uri.EscapeDataString(term));
            Assert.Contains(">" + doctor + "<", page);
            Assert.DoesNotContain(other, page);
        }
        // A search with no term must list no table rows.
        Assert.DoesNotContain("<td>", site.Get("Home/Search"));
    }

    [Fact]
    public void AboutListsDoctorsByAppointments()
    {
        var doctors = Site.DoctorsByAppointments();
        var page = new Site().Get("Home/About");
        Assert.True(page.IndexOf(doctors[0]) < page.IndexOf(doctors[1]));
    }
}
