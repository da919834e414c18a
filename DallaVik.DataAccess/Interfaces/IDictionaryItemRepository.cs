/*
 * Dictionary item repository that adds lookup by string key and an asynchronous bulk insert
 * reporting its success as a boolean.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces.Base;

namespace DallaVik.DataAccess.Interfaces
{
    public interface IDictionaryItemRepository : IBaseRepository<DictionaryItem>
    {
        DictionaryItem Get(string key);
        Task<bool> InsertDictionary(IEnumerable<DictionaryItem> dictionaryItems);
    }
}
