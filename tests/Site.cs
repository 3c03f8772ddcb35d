using System.Diagnostics;
using System.Net;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A browser-like client of the site that start.sh serves, keeping its cookies, and a look into its database.
public class Site
{
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/")
    };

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

    public string PostFiles(string path, int files, params string[] fields)
    {
        var form = new MultipartFormDataContent();
        foreach (var p in fields.Chunk(2))
        {
            form.Add(new StringContent(p[1]), p[0]);
        }
        for (int i = 0; i < files; i++)
        {
            form.Add(new ByteArrayContent(new byte[] { 0xFF, 0xD8, (byte)i }), "photo", "photo" + i + ".jpg");
        }
        return Send(path, form);
    }

    public string Login(string name, string pass)
    {
        return Post("Home/check", "name", name, "pass", pass);
    }

    private string Send(string path, HttpContent content)
    {
        var response = client.PostAsync(path, content).Result;
        var text = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.IsSuccessStatusCode, text);
        return text;
    }

    public static string Sql(string query)
    {
        var psql = new ProcessStartInfo("psql", new[] { "-h", "127.0.0.1", "-U", "clinic", "-d", "clinic", "-qtAc", query })
        {
            RedirectStandardOutput = true
        };
        psql.Environment["PGPASSWORD"] = "clinic";
        using var process = Process.Start(psql)!;
        var output = process.StandardOutput.ReadToEnd().Trim();
        process.WaitForExit();
        return output;
    }
}
