// Small replacement of the danmaku comment server (not that server), for this machine only: it
// binds to 127.0.0.1 and answers GET /<id>.xml with <folder>/<id>.xml, or with an empty comment
// list for an id it keeps nothing for.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class CommentServer
{
    /// <summary>Usage: CommentServer PORT FOLDER</summary>
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("comment server on http://127.0.0.1:" + args[0] + "/ serving " + Path.GetFullPath(args[1]));
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Serves in the background until the listener is stopped.</summary>
    public static HttpListener Start(int port, string folder)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                var body = Encoding.UTF8.GetBytes(file.EndsWith(".xml") && File.Exists(file) ? File.ReadAllText(file) : "<i></i>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        return listener;
    }
}
