/*
 * Contract for items a user can mark as favourite, with an optional timestamp.
 */
using System;
namespace DallaVik.Data.Interfaces
{
    public interface IFavouritable
    {
        DateTimeOffset? DateFavourited { get; set; }
        bool IsFavourite { get; set; }
    }
}
