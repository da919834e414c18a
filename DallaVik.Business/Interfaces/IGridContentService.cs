/*
 * Loads a grid page by node id as an ArticleModel.
 */
using DallaVik.Business.Models;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IGridContentService
    {
        Task<ArticleModel> GetGridPageAsync(string nodeId);
    }
}
