/*
 * One appointment, holding the location and type both as ids and as names, plus a list view type.
 * It implements IIdentifiable and ISwipeToDelete but does not inherit BaseAdapterItem, so it
 * declares its own ViewType.
 */
using System;
using DallaVik.Data.Interfaces;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.Business.Enums;

namespace DallaVik.Business.Models.Appointments
{
    public class AppointmentModel : IIdentifiable, ISwipeToDelete
    {
        public int Id { get; set; }
        public int AppointmentLocationId { get; set; }
        public int AppointmentTypeId { get; set; }
        public DateTime AppointmentDate { get; set; }
        public string AppointmentLocation { get; set; }
        public string AppointmentType { get; set; }
        public EDataListViewType ViewType { get; set; }
    }
}
