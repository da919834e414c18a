// Stand-in for the DallaVik API server: the host (ASP.NET Core minimal APIs on 127.0.0.1) and the request plumbing the routes share.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DallaVikApi
{
    public class ApiOptions
    {
        public int Port { get; set; } = 5080;
        // Where the state is saved (state.json); none keeps it in memory only.
        public string StateDirectory { get; set; }
        // The JSON content files.
        public string ContentDirectory { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
        public int TokenSeconds { get; set; } = 3600;
        public int RefreshTokenSeconds { get; set; } = 14 * 24 * 3600;
        // Start of the links sent in e-mails (invitations, password reset), which the app opens as deep links.
        public string AppLinkBase { get; set; } = "https://localhost/";

        public static ApiOptions FromArgsAndEnvironment(string[] args)
        {
            var options = new ApiOptions();
            int.TryParse(Environment.GetEnvironmentVariable("DALLAVIK_API_PORT"), out var envPort);
            var portArg = args.SkipWhile(a => a != "--port").Skip(1).FirstOrDefault()
                ?? args.FirstOrDefault(a => int.TryParse(a, out _));
            options.Port = int.TryParse(portArg, out var p) ? p : envPort > 0 ? envPort : options.Port;
            options.StateDirectory = Environment.GetEnvironmentVariable("DALLAVIK_API_DATA");
            options.ContentDirectory = Environment.GetEnvironmentVariable("DALLAVIK_API_CONTENT") ?? options.ContentDirectory;
            if (int.TryParse(Environment.GetEnvironmentVariable("DALLAVIK_TOKEN_SECONDS"), out var seconds))
            {
                options.TokenSeconds = seconds;
            }
            if (int.TryParse(Environment.GetEnvironmentVariable("DALLAVIK_REFRESH_TOKEN_SECONDS"), out seconds))
            {
                options.RefreshTokenSeconds = seconds;
            }
            options.AppLinkBase = Environment.GetEnvironmentVariable("DALLAVIK_APP_LINK") ?? options.AppLinkBase;
            return options;
        }
    }

    /// <summary>What a route handler gets: the member (for bearer routes), the JSON body and the language asked.</summary>
    public class Req
    {
        public HttpContext Ctx { get; set; }
        public Member Member { get; set; }
        public string AccessToken { get; set; }
        public JsonNode Body { get; set; }
        public string Lang { get; set; }
        // http://127.0.0.1:port/ as the client reached it.
        public string Host { get; set; }

        public int RouteId => int.TryParse(RouteText("id"), out var id) ? id : -1;

        public string RouteText(string name) => Ctx.Request.RouteValues[name]?.ToString();
    }

    public partial class Api
    {
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNamingPolicy = null, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public ApiOptions Options { get; }
        public Store Store { get; }
        public Content Content { get; }

        public Api(ApiOptions options)
        {
            Options = options;
            Store = new Store(options.StateDirectory);
            Content = new Content(options.ContentDirectory);
        }

        /// <summary>Builds the server; Run() it, or StartAsync() it and read BaseUrl (port 0 picks a free port).</summary>
        public static WebApplication Build(ApiOptions options) => Build(new Api(options));

        public static WebApplication Build(Api api)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls($"http://127.0.0.1:{api.Options.Port}");
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();

            // POST URLs are Root + "/umbraco/...", so "//" arrives; paths are matched with single slashes.
            app.Use((ctx, next) =>
            {
                var path = ctx.Request.Path.Value ?? "";
                if (path.Contains("//"))
                {
                    ctx.Request.Path = Regex.Replace(path, "/{2,}", "/");
                }
                return next();
            });
            app.UseRouting();
            api.MapAccountRoutes(app);
            api.MapMemberDataRoutes(app);
            api.MapContentRoutes(app);
            return app;
        }

        public static string BaseUrl(WebApplication app) =>
            app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First().TrimEnd('/') + "/";

        /// <summary>Runs a handler under the state lock, after a bearer check unless it is open; a change is saved.</summary>
        public RequestDelegate Handle(Func<Req, IResult> handler, bool open = false) => async ctx =>
        {
            var body = await ReadJson(ctx);
            IResult result;
            lock (Store.Lock)
            {
                var auth = ctx.Request.Headers.Authorization.ToString();
                var token = auth.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase) ? auth.Substring(7).Trim() : null;
                var member = token == null ? null : Store.MemberForAccessToken(token);
                if (!open && member == null)
                {
                    result = Results.Unauthorized();
                }
                else
                {
                    result = handler(new Req
                    {
                        Ctx = ctx,
                        Member = member,
                        AccessToken = token,
                        Body = body,
                        Lang = Content.Language(ctx.Request.Query["languageCode"]),
                        Host = $"{ctx.Request.Scheme}://{ctx.Request.Host}/"
                    });
                    if (!HttpMethods.IsGet(ctx.Request.Method))
                    {
                        Store.Save();
                    }
                }
            }
            await result.ExecuteAsync(ctx);
        };

        static async Task<JsonNode> ReadJson(HttpContext ctx)
        {
            if (ctx.Request.HasFormContentType)
            {
                return null;
            }
            var text = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
            try
            {
                return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, new JsonNodeOptions { PropertyNameCaseInsensitive = true });
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static IResult Ok(object value) => value == null ? Results.Content("null", "application/json") : Results.Json(value, Json);

        public static IResult Bad(string why)
        {
            Console.WriteLine($"[refused] {why}");
            return Results.Json(false, Json, statusCode: 400);
        }

        public static string Str(JsonNode body, string name) => body?[name]?.ToString();

        public static bool Flag(JsonNode body, string name) =>
            body?[name] is JsonValue v && (v.TryGetValue<bool>(out var b) ? b : bool.TryParse(v.ToString(), out b) && b);

        public static int? Number(JsonNode body, string name) =>
            body?[name] is JsonValue v && (v.TryGetValue<int>(out var i) || int.TryParse(v.ToString(), out i)) ? i : null;

        /// <summary>A date sent with or without an offset; without one it is taken as UTC.</summary>
        public static DateTime? Date(JsonNode body, string name) =>
            DateTime.TryParse(Str(body, name), CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d : null;

        public static bool IsEmail(string email) => email != null && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }
}
