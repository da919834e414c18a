/*
 * Measurement groups are pulled per language and read all or by id; measured values are saved in
 * batches, read by date or measurement id, marked deleted and synced, and grouped into
 * MyDataMeasurementGroupModel lists.
 */
using DallaVik.Business.Models.MyData;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DallaVik.Business.Interfaces
{
    public interface IMeasurementService
    {
        Task<bool> SaveMeasurementGroupsFromServerAsync(string languageCode);
        IEnumerable<MeasurementGroupModel> GetAllMeasurementGroups();
        MeasurementGroupModel GetMeasurementGroupById(int id);
        /// <summary>
        /// The whole batch shares one measurement date; the bool reports whether saving succeeded.
        /// </summary>
        bool Save(IEnumerable<MeasurementDataModel> measurementGroup, DateTime measurementDate);
        IEnumerable<MeasurementDataModel> GetMeasurementDataForDate(DateTime selectedDate);
        IEnumerable<MeasurementDataModel> GetMeasurementDataByMeasurementId(int id);
        Task SyncAsync();

        void SetIsDeleted(int measurementDataId);

        List<MyDataMeasurementGroupModel> GetMyDataModels();
    }
}
