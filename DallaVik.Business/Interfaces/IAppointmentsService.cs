/*
 * Appointments are fetched from the server per language, saved and read locally, listed with
 * future ones ordered, marked deleted by id and synced back; DownloadAppointmentGuide reports
 * completion through a string callback.
 */
using DallaVik.Business.Models.Appointments;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IAppointmentsService
    {
        Task GetAppointmentsDataFromServerAsync(string languageCode);
        AppointmentDataModel GetAppointmentDataModel();

        bool Save(AppointmentModel model);

        IEnumerable<AppointmentModel> GetAll();

        AppointmentModel GetById(int appointmentId);

        IEnumerable<AppointmentModel> GetFutureAppointmentsOrdered();
        void SetIsDeleted(int appointmentId);
        void DownloadAppointmentGuide(Action<string> CompleteAction);
        Task SyncWithServerAsync();
    }
}
