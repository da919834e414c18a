/*
 * Process-wide holder for the session cookie that AccountClient captures from token responses.
 */
namespace DallaVik.ServiceAccess.Models
{
    public class ServerCookie
    {
        public static readonly ServerCookie Instance = new ServerCookie();
        public string Cookie { get; set; }
    }
}
