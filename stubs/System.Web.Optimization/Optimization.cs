// Stand-in for the Microsoft.AspNet.Web.Optimization package, which no registry serves here:
// script bundles registered by path, rendered as one plain script tag per file, neither joined nor minified.
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace System.Web.Optimization
{
    public class ScriptBundle
    {
        public ScriptBundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; }

        public List<string> Files { get; } = new List<string>();

        public ScriptBundle Include(params string[] virtualPaths)
        {
            Files.AddRange(virtualPaths);
            return this;
        }
    }

    public class BundleCollection : List<ScriptBundle>
    {
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            var files = BundleTable.Bundles.Where(b => paths.Contains(b.Path)).SelectMany(b => b.Files);
            return new HtmlString(string.Concat(files.Select(f => "<script src=\"" + VirtualPathUtility.ToAbsolute(f) + "\"></script>\n")));
        }
    }
}
