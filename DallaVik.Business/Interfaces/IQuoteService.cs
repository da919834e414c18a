/*
 * Quotes with favourites: pulled per language, listed, with the latest quote and current color
 * exposed.
 */
using DallaVik.Business.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IQuoteService
        : IBaseFavouritableService<QuoteModel>
    {
        string GetCurrentColor();
        QuoteModel GetLatest();
        Task<bool> PullFromServerAsync(string languageCode);

        List<QuoteModel> GetAll();
    }
}
