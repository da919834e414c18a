using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IDictionaryItemService
    {
        string Get(string key);
        Task<bool> SaveFromServer(string currentCulture);
        bool HasAlreadyDownloaded();
    }
}
