// Stand-in for the licence server, which can't be had here: it refuses every login.
using Newtonsoft.Json.Linq;
using NShopAssist;
using ososoi;
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Stubs
{
    public static class LoginServer
    {
        public static HttpListener Start(String url)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            ThreadPool.QueueUserWorkItem(_ => serve(listener));
            return listener;
        }

        private static void serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                try
                {
                    HttpListenerContext ctx = listener.GetContext();
                    JObject req = JObject.Parse(Des.dec(NSCommon.g_D, new StreamReader(ctx.Request.InputStream).ReadToEnd()));
                    var res = new { success = "0", message = String.Format("no licence for {0} on {1}", req["email"], req["mac"]) };
                    using (var writer = new StreamWriter(ctx.Response.OutputStream))
                        writer.Write(Des.enc(NSCommon.g_D, JObject.FromObject(res).ToString()));
                }
                catch (Exception) { }
            }
        }

        static void Main(String[] args)
        {
            Start(args.Length > 0 ? args[0] : NSCommon.URL_LOGIN);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
