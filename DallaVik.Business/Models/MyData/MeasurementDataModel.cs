/*
 * One reading of a measurement, keyed by its own Id and by MeasurementId. It inherits Date and
 * view type, and the chart builder fills one per answer set.
 */
using System;
using DallaVik.Data.Interfaces;
using DallaVik.Droid.UI.Interfaces;

namespace DallaVik.Business.Models.MyData
{
    public class MeasurementDataModel : BaseAdapterItem, IIdentifiable, ISwipeToDelete
    {
        public int MeasurementId { get; set; }
        public double Value { get; set; }
        public DateTime DateModified { get; set; }
        public int Id { get; set; }

        public bool IsSynced { get; set; }
    }
}
