// Stand-in for the app's REST API: the Kestrel host on 127.0.0.1 (in-process for the tests, or as a program), routing on the path suffix.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    /// <summary>A running API stand-in. Dispose (or Stop) ends it.</summary>
    public sealed class ApiHost : IDisposable
    {
        static readonly string[] Roots = { "users", "entidades", "dominios", "atividades", "doacoes", "documentos", "expenses", "settings" };
        readonly WebApplication _app;

        /// <summary>The port it listens on, on 127.0.0.1.</summary>
        public int Port { get; }

        /// <summary>The base URL the client starts from (BaseService.BaseUrl), e.g. http://127.0.0.1:5080/api; /users/url then hands out .../api/v1.</summary>
        public string BaseUrl => $"http://127.0.0.1:{Port}/api";

        ApiHost(WebApplication app, int port) { _app = app; Port = port; }

        /// <summary>Starts the API on 127.0.0.1:port (0 = a free port) with the data of seedPath (default: seed.json beside the assembly).</summary>
        public static ApiHost Start(int port = 0, string seedPath = null)
        {
            var store = Store.Load(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.Services.AddSingleton<IHostLifetime, QuietLifetime>();
            builder.WebHost.ConfigureKestrel(o =>
            {
                o.Listen(IPAddress.Loopback, port);
                o.RequestHeaderEncodingSelector = _ => Encoding.Latin1;
            });
            var app = builder.Build();
            app.Run(ctx => Serve(ctx, store));
            app.StartAsync().GetAwaiter().GetResult();
            return new ApiHost(app, new Uri(app.Urls.First()).Port);
        }

        static async Task Serve(HttpContext ctx, Store store)
        {
            var rq = ctx.Request;
            string body;
            using (var reader = new StreamReader(rq.Body, Encoding.UTF8)) body = await reader.ReadToEndAsync();
            var segs = (rq.Path.Value ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
            int i = Array.FindIndex(segs, s => Roots.Contains(s.ToLowerInvariant()));
            var req = new Req
            {
                Method = rq.Method.ToUpperInvariant(), Body = body, Q = rq.Query, Port = ctx.Connection.LocalPort,
                Seg = i < 0 ? new string[0] : segs.Skip(i).ToArray(),
                Cookie = rq.Cookies["FedAuth"], Token = rq.Headers["X-Token"].ToString(),
                Auth = rq.Headers.Authorization.ToString(), LastRef = rq.Headers["X-LastRef"].ToString()
            };
            var res = store.Handle(req);
            ctx.Response.StatusCode = res.Status;
            foreach (var h in res.Headers) ctx.Response.Headers.Append(h.Key, h.Value);
            if (res.Body != null)
            {
                ctx.Response.ContentType = "application/json; charset=utf-8";
                await ctx.Response.WriteAsync(res.Body, Encoding.UTF8);
            }
        }

        public void Stop() => Dispose();

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
            _app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        /// <summary>No console hooks: inside the tests the host must not take over Ctrl+C or SIGTERM.</summary>
        sealed class QuietLifetime : IHostLifetime
        {
            public Task WaitForStartAsync(CancellationToken token) => Task.CompletedTask;
            public Task StopAsync(CancellationToken token) => Task.CompletedTask;
        }
    }

    internal static class Program
    {
        /// <summary>Usage: ApiServer [--port N] [--seed FILE]; the port defaults to NFP_API_PORT, else 5080.</summary>
        static int Main(string[] args)
        {
            int port = int.TryParse(Environment.GetEnvironmentVariable("NFP_API_PORT"), out var p) ? p : 5080;
            string seed = null;
            for (int i = 0; i < args.Length; i++)
            {
                var (name, value) = args[i].Contains('=') ? (args[i].Split('=', 2)[0], args[i].Split('=', 2)[1]) : (args[i], i + 1 < args.Length ? args[++i] : null);
                if (name == "--port" && int.TryParse(value, out var v)) port = v;
                else if (name == "--seed") seed = value;
                else { Console.Error.WriteLine("usage: ApiServer [--port N] [--seed FILE]"); return 2; }
            }
            using var host = ApiHost.Start(port, seed);
            Console.WriteLine($"API stand-in listening on {host.BaseUrl} (Ctrl+C to stop)");
            using var stop = new ManualResetEventSlim();
            using var sigInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Set(); });
            using var sigTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
            stop.Wait();
            return 0;
        }
    }
}
