/*
 * The app's texts by key. They are downloaded per culture from the dictionary API together with
 * the core pages (terms, privacy, about, contact), whose node id, title and subtitle are stored
 * under "{DocTypeName}NodeId", "{DocTypeName}Title" and "{DocTypeName}SubTitle". A key that is
 * not stored reads as the key itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Runtime;
using DallaVik.Business.Comparators;
using DallaVik.Business.Interfaces;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess.Interfaces;

namespace DallaVik.Business.Services
{
    public class DictionaryItemService : IDictionaryItemService
    {
        private readonly IDictionaryItemRepository _dictionaryItemRepository;
        private readonly IDictionaryItemClient _dictionaryItemClient;

        [Preserve]
        public DictionaryItemService(IDictionaryItemRepository dictionaryItemRepository, IDictionaryItemClient dictionaryItemClient)
        {
            _dictionaryItemRepository = dictionaryItemRepository;
            _dictionaryItemClient = dictionaryItemClient;
        }

        public string Get(string key)
        {
            return _dictionaryItemRepository.Get(key)?.Text ?? key;
        }

        /// <summary>
        /// Downloads the texts in the current culture, or in the culture last downloaded when the
        /// current one is not known, and replaces the stored dictionary. False when the download fails.
        /// </summary>
        public async Task<bool> DownloadAndSaveAsync(string dictionaryCulture, string currentCulture, bool includeCorePages)
        {
            var culture = String.IsNullOrEmpty(currentCulture) ? dictionaryCulture : currentCulture;

            try
            {
                var dictionaryItems = Mapper.Map<IEnumerable<DictionaryItem>>(await _dictionaryItemClient.GetAll(culture)).ToList();

                if (includeCorePages)
                {
                    foreach (var corePage in await _dictionaryItemClient.GetCorePages(culture))
                    {
                        dictionaryItems.Add(new DictionaryItem { Key = corePage.DocTypeName + "NodeId", Text = corePage.NodeId.ToString() });
                        dictionaryItems.Add(new DictionaryItem { Key = corePage.DocTypeName + "Title", Text = corePage.Title });
                        dictionaryItems.Add(new DictionaryItem { Key = corePage.DocTypeName + "SubTitle", Text = corePage.SubTitle });
                    }
                }

                return await _dictionaryItemRepository.InsertDictionary(dictionaryItems.Distinct(new ItemEqualityComparer()).ToList());
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool HasAlreadyDownloaded()
        {
            return _dictionaryItemRepository.Any();
        }
    }
}
