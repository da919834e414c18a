/*
 * Keeps a key-value dictionary whose keys are stored lower-cased, so Get lower-cases its argument
 * before the primary-key lookup; 'Title' and 'title' therefore find the same item.
 */
using DallaVik.DataAccess.Interfaces;
using System.Collections.Generic;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Data.Entities;
using Realms;
using System;

namespace DallaVik.DataAccess.Repositories
{
    public class DictionaryItemRepository : BaseRepository<DictionaryItem>, IDictionaryItemRepository
        {
        [Preserve]
        public DictionaryItemRepository(RealmConfiguration realmConfiguration) : base(realmConfiguration) { }

        public DictionaryItem Get(string key)
        {
            return Realm.GetInstance(_realmConfiguration).Find<DictionaryItem>(key.ToLower());
        }

        public async System.Threading.Tasks.Task<bool> InsertDictionary(IEnumerable<DictionaryItem> dictionaryItems)
        {
            var realm = Realm.GetInstance(_realmConfiguration);

            // The clear and the refill run in one asynchronous transaction, replacing the whole
            // dictionary at once.
            await realm.WriteAsync(r =>
            {
                r.RemoveAll<DictionaryItem>();

                foreach (var item in dictionaryItems)
                {
                    try
                    {
                        item.Key = item.Key.ToLower();
                        // Add without update throws on a repeated key; the catch skips that item,
                        // so of 'Home' and 'home' only the first is kept.
                        r.Add(item, false);
                    }
                    catch (Exception)
                    {
                    }
                }
            });

            return true;
        }
    }
}
