// Stand-in for Realm's collection and type helpers that entity code calls.
using System.Collections.Generic;
using System.Reflection;

namespace Realms
{
    public static class RealmCollectionExtensions
    {
        /// <summary>Removes every item of the list.</summary>
        public static void RemoveAll<T>(this IList<T> list)
        {
            list.Clear();
        }
    }

    public static class TypeInfoHelper
    {
        public static TypeInfo GetInfo<T>()
        {
            return typeof(T).GetTypeInfo();
        }
    }
}
