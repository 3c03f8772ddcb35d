public class HomeTests
{
    [Fact]
    public void HomePageShowsTheDiseaseOfTheDayAndFeedback()
    {
        var page = new Site().Get("");
        Assert.Contains("Disease of the day: " + Site.Sql("select \"Name\" from \"Disease\" where \"Id\" = 1"), page);
        Assert.Contains("<script src=\"/Scripts/site.js\"></script>", page);
    }
}
