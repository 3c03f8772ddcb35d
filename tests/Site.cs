using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A browser-like client of the site that start.sh serves, keeping its cookies, and a look into its database.
public class Site
{
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/")
    };

    // Where the last post landed, after its redirects.
    public Uri? Address { get; private set; }

    public static string Unique(string prefix)
    {
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    public string Get(string path)
    {
        return client.GetStringAsync(path).Result;
    }

    public HttpStatusCode Status(string path)
    {
        return client.GetAsync(path).Result.StatusCode;
    }

    // fields: name, value, name, value, ...
    public string Post(string path, params string[] fields)
    {
        var pairs = fields.Chunk(2).Select(p => new KeyValuePair<string, string>(p[0], p[1]));
        return Send(path, new FormUrlEncodedContent(pairs));
    }

    // File i holds the first field's value followed by i.
    public string PostFiles(string path, int files, params string[] fields)
    {
        var form = new MultipartFormDataContent();
        foreach (var p in fields.Chunk(2))
        {
            form.Add(new StringContent(p[1]), p[0]);
        }
        for (int i = 0; i < files; i++)
        {
            form.Add(new StringContent(fields[1] + i), "photo", "photo" + i + ".jpg");
        }
        return Send(path, form);
    }

    public string Login(string name, string pass)
    {
        return Post("Home/check", "name", name, "pass", pass);
    }

    // Signs a doctor up with a photo and gives the doctor's name; the password is "pw".
    public static string NewDoctor(string city = "Town", string clinic = "", string hospital = "", int fee = 100)
    {
        var fname = Unique("Doc");
        new Site().PostFiles("Doctor/Save", 1, "fname", fname, "lname", "X", "Address", "1 St", "City", city, "Email", "d@x", "Password", "pw",
            "sex", "F", "month", "1", "Telephone_", "1", "Hospital", hospital, "Clinic", clinic, "AppointmentFee", fee.ToString());
        return fname + " X";
    }

    // Signs a patient up with a photo, logs this client in as the patient and gives the patient's home page.
    public string NewPatient(int first = 0, int last = 0)
    {
        var fname = Unique("Pat");
        PostFiles("Patient/Save", 1, "fname", fname, "lname", "Y", "Address", "2 Rd", "City", "Town", "Email", "p@x", "Password", "pw",
            "sex", "M", "Desease", "flu", "month", "2", "Telephone_", "2", "first", first.ToString(), "last", last.ToString());
        return Login(fname + " Y", "pw");
    }

    // Two new doctors, the first booked once by a new patient, the second never.
    public static string[] DoctorsByAppointments()
    {
        var unbooked = NewDoctor();
        var booked = NewDoctor();
        var patient = new Site();
        patient.NewPatient();
        patient.Post("Patient/SaveApp", "DID", DoctorId(booked).ToString());
        return new[] { booked, unbooked };
    }

    public static int DoctorId(string name)
    {
        return int.Parse(Regex.Match(new Site().Get("Home/About"), @"Profile/(\d+)"">" + name + "<").Groups[1].Value);
    }

    private string Send(string path, HttpContent content)
    {
        var response = client.PostAsync(path, content).Result;
        Address = response.RequestMessage!.RequestUri;
        var text = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.IsSuccessStatusCode, text);
        return text;
    }

    // The query's :'v' stands for the value v.
    public static string Sql(string query, string v = "")
    {
        var psql = new ProcessStartInfo("psql", new[] { "-h", "127.0.0.1", "-U", "clinic", "-d", "clinic", "-qtA", "-v", "v=" + v })
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        psql.Environment["PGPASSWORD"] = "clinic";
        using var process = Process.Start(psql)!;
        process.StandardInput.WriteLine(query + ";");
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd().Trim();
        process.WaitForExit();
        return output;
    }
}
