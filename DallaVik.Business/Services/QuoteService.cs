/*
 * Serves the locally stored quotes and refreshes them from the quote client, building on
 * BaseFavouritableService, whose EntityRepository it fills with the quote repository.
 * PullFromServerAsync replaces every stored quote with the server's list. The read methods map the
 * stored entities to models, and GetCurrentColor cycles a fixed palette by quote count.
 */
using AutoMapper;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.DataAccess.Interfaces;
using DallaVik.Data.Entities;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Responses;
using Plugin.Connectivity;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DallaVik.Business.Services
{
	public class QuoteService
		: BaseFavouritableService<IQuoteRepository, Quote, QuoteModel>, IQuoteService
	{
		private readonly IQuoteClient _quoteClient;

		public QuoteService(
			IQuoteRepository quoteRepository,
			IQuoteClient quoteClient,
			IFavouritesClient favouritesClient,
			IAccountStoreHelper accountStoreHelper,
			IAccountClient accountClient,
			IAuthenticationService authenticationService,
			ServiceConfig serviceConfig)
			: base(favouritesClient, accountStoreHelper, authenticationService, accountClient, serviceConfig)
        {
			_quoteClient = quoteClient;
			EntityRepository = quoteRepository;
        }

		public List<string> GetColors()
		{
			return new List<string>
			{
				"#7365fb", "#cf4da0", "#ff5975", "#ff6544", "#ffa63c",
			};
		}

		/// <summary>
		/// The colour is chosen by the stored quote count modulo the palette size. With 7 quotes, 7
		/// % 5 = 2 gives "#ff5975". With 0 quotes the first colour is used.
		/// </summary>
		public string GetCurrentColor()
		{
			var colors = GetColors();
			int numberOfQuotes = EntityRepository.GetAll().Count();

			return colors[numberOfQuotes % colors.Count];
		}

		/// <summary>
		/// Returns false when offline or when no token is available, leaving the stored quotes
		/// untouched. The delete runs only after the fetch returns, so a failed fetch keeps the old
		/// quotes.
		/// </summary>
		public override async Task<bool> PullFromServerAsync(string languageCode)
        {
			if (CrossConnectivity.Current.IsConnected)
			{
				var authToken = await AuthenticationService.GetAuthTokenAsync();

				if (!string.IsNullOrEmpty(authToken))
				{
					IEnumerable<QuoteResponse> response = await _quoteClient.GetAll(authToken, languageCode);

					EntityRepository.DeleteAll();

					var entities = Mapper.Map<IEnumerable<Quote>>(response);
					EntityRepository.AddOrUpdateMany(entities);

					return true;
				}
			}

			return false;
		}

		public QuoteModel GetLatest()
		{
			var entity = EntityRepository.GetAll()
										 .OrderByDescending(a => a.DateAdded)
										 .FirstOrDefault();

			// Returns null when no quotes are stored; otherwise it returns the one with the latest
			// DateAdded.
			return entity == null ? null : Mapper.Map<QuoteModel>(entity);
		}

		public List<QuoteModel> GetAll()
		{
			return Mapper.Map<List<QuoteModel>>(EntityRepository.GetAll());
		}
	}
}
