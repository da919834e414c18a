/*
 * Looks up text by key and downloads a dictionary culture, optionally with core pages.
 */
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IDictionaryItemService
    {
        string Get(string key);
        Task<bool> DownloadAndSaveAsync(string dictionaryCulture, string currentCulture, bool includeCorePages);
        bool HasAlreadyDownloaded();
    }
}
