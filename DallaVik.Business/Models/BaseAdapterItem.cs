/*
 * Base for list items, giving each a date and a row view type.
 */
using System;
using DallaVik.Droid.Business.Enums;

namespace DallaVik.Business.Models
{
    public class BaseAdapterItem
    {
        public DateTime Date { get; set; }

        public EDataListViewType ViewType { get; set; }
    }
}
