/*
 * Pairs a favourited module with the date it was favourited.
 */
using DallaVik.ServiceAccess.Responses.Mindfulness;
using System;

namespace DallaVik.ServiceAccess.Responses.Favourites
{
    public class MindfulnessFavouritesResponse
    {
        public DateTime DateFavourited { get; set; }
        public MindfulnessModuleResponse Module { get; set; }
    }
}
