/*
 * A void background sync and an awaitable foreground sync per language.
 */
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface ISyncService
    {
        void BackgroundSync();
        Task ForegroundSync(string languageCode);
    }
}
