// Stand-in for the DallaVik API server: the start. Port 5080 unless `--port N`, a first numeric argument or DALLAVIK_API_PORT says otherwise.
using System;
using Microsoft.Extensions.Hosting;

namespace DallaVikApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var options = ApiOptions.FromArgsAndEnvironment(args);
            var app = Api.Build(options);
            app.Start();
            Console.WriteLine($"DallaVik API stand-in listening on {Api.BaseUrl(app)} (content: {options.ContentDirectory}, state: {options.StateDirectory ?? "in memory"})");
            app.WaitForShutdown();
        }
    }
}
