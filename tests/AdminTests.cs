/*
 * Drives the admin pages through Site as a logged-in admin. The tests open every page linked from
 * the admin home, save a disease with images, rank and delete doctors, and change a doctor's or
 * the admin's own name and password. Each test logs in fresh through Admin(), which also asserts
 * the admin heading. The Edit test renames the admin and then restores admin/admin, so later calls
 * to Admin() can still log in.
 */
using System.Net;
using System.Text.RegularExpressions;

public class AdminTests
{
    private static Site Admin()
    {
        var site = new Site();
        Assert.Contains("<h2>Admin admin</h2>", site.Login("admin", "admin"));
        return site;
    }

    // Every input of the page's form, as name, value pairs, the given ones changed.
    private static string[] Form(string page, params string[] changes)
    {
        // The regex only finds inputs whose name comes before their value in the same tag. Values
        // are HTML-decoded so they post back as typed. If two inputs share a name, ToDictionary
        // throws.
        var fields = Regex.Matches(page, "name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        for (int i = 0; i < changes.Length; i += 2)
        {
            // If the page has no input with this name, the change adds it as a new field.
            fields[changes[i]] = changes[i + 1];
        }
        // Flattens the fields back to name, value, name, value..., the form Site.Post expects.
        return fields.SelectMany(f => new[] { f.Key, f.Value }).ToArray();
    }

    [Fact]
    public void EveryAdminPageOpensFromTheAdminHome()
    {
        var site = Admin();
        var links = Regex.Matches(site.Get("Admin/AdminHome"), "href=\"/(Admin/[^\"]*)\"").Select(m => m.Groups[1].Value).ToList();
        // The admin home must link exactly eight Admin pages, and each of them must answer 200 OK.
        Assert.Equal(8, links.Count);
        links.ForEach(link => Assert.Equal(HttpStatusCode.OK, site.Status(link)));
        Assert.Contains("action=\"/Doctor/Save\"", site.Get("Admin/AddDoc"));
    }

    [Fact]
    public void SaveDisChangesTheHomeDiseaseAndMultiImageShowsItsImages()
    {
        var site = Admin();
        var name = Site.Unique("Disease");
        // Two files are sent. File i holds the disease name followed by i, so the second file's
        // body is name + "1".
        site.PostFiles("Admin/SaveDis", 2, "Name", name, "Description", "Rest well");
        var home = site.Get("");
        // Saving a disease changes the disease the home page names, which HomeTests reads from the
        // Disease row with Id 1.
        Assert.Contains("Disease of the day: " + name, home);
        // The multiImage link is HTML-encoded in the page, so it is decoded before it is
        // requested.
        var images = site.Get(WebUtility.HtmlDecode(Regex.Match(home, "href=\"/(Home/multiImage[^\"]*)\"").Groups[1].Value));
        Assert.Contains("<img src=\"/image/dis/1_1.jpg\" />", images);
        // The second file must be served as 1_1.jpg with its body unchanged. With only two files
        // sent, no 1_2.jpg may be listed.
        Assert.Equal(name + "1", site.Get("image/dis/1_1.jpg"));
        Assert.DoesNotContain("1_2.jpg", images);
    }

    [Fact]
    public void DocRatesRanksDoctorsAndDeletionRemovesOne()
    {
        var doctors = Site.DoctorsByAppointments();
        var site = Admin();
        var rates = site.Get("Admin/DocRates");
        // The doctor booked once must be listed before the doctor never booked.
        Assert.True(rates.IndexOf(doctors[0]) < rates.IndexOf(doctors[1]));
        // Deleting by Id must drop the doctor from both admin listings checked below.
        site.Post("Admin/DeletionDocOccure", "Id", Site.DoctorId(doctors[1]).ToString());
        Assert.DoesNotContain(doctors[1], site.Get("Admin/ViewForDoc"));
        Assert.DoesNotContain(doctors[1], site.Get("Admin/Doc"));
    }

    [Fact]
    public void UpdateOccureChangesADoctorsDetailsAndLogin()
    {
        var doctor = Site.NewDoctor();
        var site = Admin();
        // Picks this doctor's update link by its Id from the list of all doctors.
        var link = Regex.Match(site.Get("Admin/Alldoc4Update"), "href=\"/(Admin/View4Update/" + Site.DoctorId(doctor) + "[^\"]*)\"").Groups[1].Value;
        var name = Site.Unique("New");
        // Posts the whole update form back with only Name and Password changed. A fresh client
        // must then log in with the new name and pw3.
        var form = Form(site.Get(WebUtility.HtmlDecode(link)), "Name", name, "Password", "pw3");
        Assert.Contains("<h2>Admin admin</h2>", site.Post("Admin/UpdateOccure", form));
        Assert.Contains("Welcome " + name, new Site().Login(name, "pw3"));
    }

    [Fact]
    public void EditChangesTheAdminsNameAndPasswordAndKeepsTheRole()
    {
        var site = Admin();
        var name = Site.Unique("Boss");
        site.Post("Admin/Edit", Form(site.Get("Admin/UpdateAdmin"), "e.Name", name, "e.pass", "secret"));
        var renamed = new Site();
        Assert.Contains("<h2>Admin " + name + "</h2>", renamed.Login(name, "secret"));
        // Restores admin/admin, and the Admin() call that follows asserts that this login works
        // again.
        renamed.Post("Admin/Edit", Form(renamed.Get("Admin/UpdateAdmin"), "e.Name", "admin", "e.pass", "admin"));
        Admin();
    }
}
