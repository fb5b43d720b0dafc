// A short console host for the example site (Mono's Debian xsp4 does not start with Mono 6.8): it runs page requests
// in a site folder through ASP.NET (System.Web.Hosting.ApplicationHost) and prints the HTML that they return.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Microsoft.SharePoint;

namespace LanmeVio.Host
{
    /// <summary>
    /// Created in the site's application domain and used through a proxy, so Process runs inside
    /// the ASP.NET application.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        // usage: LanmeVio.Host.exe [page [query]]..., in the example folder below the current one; each further page and
        // query is a further request in the same application
        public static void Main(string[] args)
        {
            Host host = Start(Path.GetFullPath("example"));
            // The i == 0 test gives one request, Default.aspx with an empty query, when there are
            // no arguments.
            for (int i = 0; i == 0 || i < args.Length; i += 2)
                Console.Write(host.Process(i < args.Length ? args[i] : "Default.aspx", i + 1 < args.Length ? args[i + 1] : ""));
        }

        // the ASP.NET application of a site folder; it loads this host and the web part from the site's bin
        public static Host Start(string site)
        {
            // CreateApplicationHost loads the host type from the site's bin, so these assemblies
            // are copied there first.
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            foreach (Assembly assembly in new Assembly[] { typeof(Host).Assembly, typeof(DalmeLin).Assembly, typeof(SPContext).Assembly })
                File.Copy(assembly.Location, Path.Combine(site, "bin", Path.GetFileName(assembly.Location)), true);
            return (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", site);
        }

        // the response to one request of page?query
        public string Process(string page, string query)
        {
            StringWriter output = new StringWriter();
            Request request = new Request(page, query, output);
            HttpRuntime.ProcessRequest(request);
            // ProcessRequest may return before the page ends; waiting for EndOfRequest gets the
            // whole response.
            request.Done.WaitOne();
            return output.ToString();
        }

        /// <summary>
        /// With no lease, the proxy never expires between requests.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        private class Request : SimpleWorkerRequest
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public Request(string page, string query, TextWriter output) : base(page, query, output) { }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Done.Set();
            }
        }
    }
}
