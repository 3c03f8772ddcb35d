/*
 * Registers one script bundle, ~/bundles/site, holding only site.js, in the collection the caller
 * passes.
 */
using System.Web.Optimization;

namespace RalteRex
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            bundles.Add(new ScriptBundle("~/bundles/site").Include("~/Scripts/site.js"));
        }
    }
}
