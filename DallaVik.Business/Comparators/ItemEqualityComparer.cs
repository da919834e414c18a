/*
 * Treats two dictionary items as equal when their keys match regardless of letter case, using
 * current-culture lowercasing; a null item or null Key throws.
 */
using DallaVik.Data.Entities;
using System.Collections.Generic;

namespace DallaVik.Business.Comparators
{
    public class ItemEqualityComparer : IEqualityComparer<DictionaryItem>
    {  
        public bool Equals(DictionaryItem x, DictionaryItem y)
        {
            return x.Key.ToLower() == y.Key.ToLower();
        }

        public int GetHashCode(DictionaryItem obj)
        {
            return obj.Key.ToLower().GetHashCode();
        }
    }
}
