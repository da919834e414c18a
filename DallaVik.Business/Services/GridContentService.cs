/*
 * Fetches a content grid page by node id from the account client and converts the result into an
 * ArticleModel using AutoMapper's static mapper.
 */
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.ServiceAccess.Interfaces;

namespace DallaVik.Business.Services
{
    public class GridContentService : BaseService, IGridContentService
    {
        /// <summary>
        /// Preserve stops the Xamarin linker from removing this constructor, which no code
        /// calls directly.
        /// </summary>
        [Android.Runtime.Preserve]
        public GridContentService(IAccountStoreHelper accountStoreHelper, IAccountClient accountClient) : base(
            accountStoreHelper, accountClient)
        {
        }

        public async System.Threading.Tasks.Task<ArticleModel> GetGridPageAsync(string nodeId)
        {
            // The static Mapper needs a configured mapping to ArticleModel before this runs, or
            // Map throws.
            return Mapper.Map<ArticleModel>(await AccountClient.GetContentGridPage(nodeId));
        }
    }
}
