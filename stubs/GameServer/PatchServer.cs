// Stand-in for the game's patch server: serves VersionManager's version json and the asset bundles over HTTP.
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

public static class PatchServer
{
    public static void Start(string host, int port, string folder, int bundleVersion)
    {
        string root = "http://" + host + ":" + port + "/";
        HttpListener http = new HttpListener();
        http.Prefixes.Add(root);
        http.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext ctx = http.GetContext();
                string name = ctx.Request.Url.AbsolutePath.TrimStart('/');
                string file = Path.Combine(folder, Path.GetFileName(name));
                byte[] body = name == "version.json" ? Encoding.UTF8.GetBytes(Version(folder, root, bundleVersion))
                    : File.Exists(file) ? File.ReadAllBytes(file) : null;
                ctx.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }

    // The format VersionManager.CheckVersion reads: {"ab":[{"name","v","url","l","s"}]}, one entry per bundle file.
    static string Version(string folder, string root, int bundleVersion)
    {
        JArray bundles = new JArray(Directory.GetFiles(folder).OrderBy(f => f).Select(f => new JObject {
            { "name", Path.GetFileName(f) }, { "v", bundleVersion }, { "url", root + Path.GetFileName(f) },
            { "l", 0 }, { "s", new FileInfo(f).Length } }));
        return new JObject { { "ab", bundles } }.ToString();
    }
}
