// The start: does what the Android host does for the app, then reads device commands from standard input, one a line,
// and prints the screen after each. Usage: Device [URI]   (URI: a deep link opened with ACTION_VIEW).
using System;

namespace DallaVik.Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            using var session = new DeviceSession(deepLink: args.Length > 0 ? args[0] : null);
            Console.Write(session.StartScreen);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                Console.WriteLine("> " + line.Trim());
                Console.Write(session.Run(line));
                if (session.HasQuit) break;
            }
            return 0;
        }
    }
}
