// Stand-in for the hospital's REST API server: serves every route ISolvizoApi declares (under /api) from an in-memory Store,
// plus the files its content points at (/files/...), the website's PDFs (/pdf/...) and the KNet payment page of a booking
// (/payment/{no}).
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Refit;
using teltaRo.Core;

namespace Stubs.SolvizoApi
{
    public static class Program
    {
        public static void Main()
        {
            Start(int.Parse(Environment.GetEnvironmentVariable("SOLVIZO_PORT") ?? "5080")).WaitForShutdown();
        }

        /// <summary>Starts the server on 127.0.0.1:port (0: a free port) with a fresh store, app.Services' <see cref="Store"/>.</summary>
        public static WebApplication Start(int port)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            // As Refit's client: camelCase names, enums as camelCase names; what the DTOs mark [JsonIgnore] stays out.
            builder.Services.ConfigureHttpJsonOptions(o =>
            {
                o.SerializerOptions.Converters.Add(new JsonStringEnumConverter(JsonNamingPolicy.CamelCase));
                o.SerializerOptions.TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { t =>
                {
                    foreach (var p in t.Properties.Where(p => p.AttributeProvider.IsDefined(typeof(Newtonsoft.Json.JsonIgnoreAttribute), true)).ToList())
                        t.Properties.Remove(p);
                } } };
            });
            builder.Services.AddSingleton(s => new Store(s.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First(),
                s.GetRequiredService<IOptions<JsonOptions>>().Value.SerializerOptions));
            var app = builder.Build();
            var json = app.Services.GetRequiredService<IOptions<JsonOptions>>().Value.SerializerOptions;
            foreach (var method in typeof(ISolvizoApi).GetMethods())
            {
                var route = method.GetCustomAttribute<HttpMethodAttribute>();
                var body = method.GetParameters().FirstOrDefault()?.ParameterType;
                app.MapMethods("/api" + route.Path, new[] { route.Method.Method }, async (HttpContext context, Store store) =>
                {
                    var args = body == null ? null : new[] { await context.Request.ReadFromJsonAsync(body, json) };
                    Task task;
                    lock (store)
                        task = (Task)method.Invoke(store, args);
                    return task.GetType().GetProperty("Result").GetValue(task);
                });
            }
            app.MapGet("/files/{**path}", (string path, Store store) => { lock (store) return store.File(path); });
            app.MapGet("/pdf/{name}", (string name, Store store) => { lock (store) return store.File(name); });
            app.MapGet("/payment/{no}", (string no, Store store) => { lock (store) return store.PaymentPage(no); });
            app.Start();
            return app;
        }
    }
}
