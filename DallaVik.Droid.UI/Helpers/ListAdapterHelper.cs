/*
 * Inserts month header items into a date-ordered list that feeds a sectioned adapter.
 */
using System.Linq;
using DallaVik.Business.Enum;
using DallaVik.Business.Models;
using DallaVik.Droid.Business.Enums;
using System;
using System.Collections.Generic;

namespace DallaVik.Droid.UI.Helpers
{
    public class ListAdapterHelper<T> where T : BaseAdapterItem, new()
    {
        #region List Utils
        /// <summary>
        /// Works on the given list in place and returns it. A header is inserted first and wherever
        /// month or year differs from the last header. For example, Jan, Jan, Feb becomes H(Jan),
        /// Jan, Jan, H(Feb), Feb. An empty list comes back unchanged.
        /// </summary>
        public List<T> AddHeadingsToList(List<T> items)
        {
            if (items.Any())
            {
                var first = items.First();
                DateTime currentMonth = first.Date;

                var objectToAdd = new T { Date = currentMonth, ViewType = EDataListViewType.Header };
                items.Insert(0, objectToAdd);
                // Index 0 is the new header and index 1 is the first item, so checking starts at
                // 2.
                for (var i = 2; i < items.Count; i++)
                {
                    DateTime nextMonth = items.ElementAt(i).Date;
                    if (currentMonth.Month != nextMonth.Month
                        || currentMonth.Year != nextMonth.Year)
                    {
                        objectToAdd = new T { Date = nextMonth, ViewType = EDataListViewType.Header };
                        currentMonth = objectToAdd.Date;
                        items.Insert(i, objectToAdd);
                        // Skips past the item the header pushed forward, so it is not compared
                        // again.
                        i++;
                    }
                }
            }

            return items;
        }
        #endregion
    }
}
