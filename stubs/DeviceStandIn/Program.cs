// Stand-in for the weather-sensor device, which is not to be had here. It answers the two paths
// that HTTPGetter reads, a SOLO's /cgi-bin/cgiLastDataJSON and a pocket unit's
// /slp/senreader/getjson, with the current text of a readings file.
// Usage: dotnet run --project stubs/DeviceStandIn -- <readings.json> [prefix, default http://127.0.0.1:8080/]
using System;
using System.IO;
using System.Net;
using System.Text;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: DeviceStandIn <readings.json> [prefix, default http://127.0.0.1:8080/]");
    return 1;
}

string file = args[0];
string prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8080/";

HttpListener listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("Device stand-in on " + prefix + ", serving " + file);

while (true)
{
    HttpListenerContext context = listener.GetContext();
    string path = context.Request.Url.AbsolutePath;
    Console.WriteLine(context.Request.HttpMethod + " " + path);

    byte[] body;
    if (path == "/cgi-bin/cgiLastDataJSON" || path == "/slp/senreader/getjson")
    {
        // Read at each request, so an edit of the file shows in the next reading.
        body = File.ReadAllBytes(file);
        context.Response.ContentType = "application/json";
    }
    else
    {
        context.Response.StatusCode = 404;
        body = Encoding.UTF8.GetBytes("Not found");
    }

    context.Response.OutputStream.Write(body, 0, body.Length);
    context.Response.Close();
}
