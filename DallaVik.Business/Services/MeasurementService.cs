/*
 * Keeps health readings and measurement groups in a local repository and reconciles them with the
 * server. Groups are replaced wholesale from the server, while readings are saved locally with a
 * sync flag and pushed later by SyncAsync. SyncAsync posts new or changed readings, sends deletes
 * for readings that already have a server id, and then replaces the local table with the server
 * copy if nothing is left pending. An interlocked flag lets only one sync run at a time.
 * GetMyDataModels builds the per-group, per-measurement history that the data screens display.
 */
using Android.Runtime;
using AutoMapper;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Data.Entities;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests.Measurements;
using DallaVik.ServiceAccess.Responses.Measurement;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DallaVik.Business.Services
{
    public class MeasurementService : BaseAuthenticatedService, IMeasurementService
    {
        private readonly IMeasurementGroupRepository _measurementGroupRepository;
        private readonly IMeasurementDataRepository _measurementDataRepository;
        private readonly IMeasurementClient _measurementClient;
        private readonly IMeasurementDataClient _measurementDataClient;
        /// <summary>
        /// Set to 1 while a sync is running and 0 otherwise; it is changed through Interlocked in
        /// SyncAsync so that concurrent callers cannot both start a sync.
        /// </summary>
        private int _isSyncing = 0;

        //Design time constructor do not delete!
        [Preserve]
        public MeasurementService(IMeasurementGroupRepository measurementGroupRepository, IMeasurementDataRepository measurementDataRepository, IMeasurementClient measurementClient, IMeasurementDataClient measurementDataClient, IAccountStoreHelper accountStoreHelper, IAccountClient accountClient, IAuthenticationService authenticationService, ServiceConfig serviceConfig) : base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
        {
            this._measurementGroupRepository = measurementGroupRepository;
            this._measurementDataRepository = measurementDataRepository;
            this._measurementClient = measurementClient;
            this._measurementDataClient = measurementDataClient;
        }

        public IEnumerable<MeasurementGroupModel> GetAllMeasurementGroups()
        {
            return Mapper.Map<IEnumerable<MeasurementGroupModel>>(this._measurementGroupRepository.GetAll());
        }

        /// <summary>
        /// Returns false without any network call when there is no auth token. The server list is
        /// fetched and mapped before the local groups are deleted, so a failed fetch leaves the
        /// stored groups in place.
        /// </summary>
        public async Task<bool> SaveMeasurementGroupsFromServerAsync(string languageCode)
        {
            var authtoken = await AuthenticationService.GetAuthTokenAsync();

            if (!string.IsNullOrEmpty(authtoken))
            {
                var measurementGroupResponses = await _measurementClient.GetMeasurementGroups(authtoken, languageCode);
                var measurementGroups = Mapper.Map<IEnumerable<MeasurementGroup>>(measurementGroupResponses);
                _measurementGroupRepository.DeleteAll();

                this._measurementGroupRepository.AddOrUpdateMany(measurementGroups);

                return true;
            }

            return false;
        }

        public MeasurementGroupModel GetMeasurementGroupById(int id)
        {
            return Mapper.Map<MeasurementGroupModel>(this._measurementGroupRepository.GetById(id));
        }

        /// <summary>
        /// Every reading is stored at noon UTC on the UTC calendar day of measurementDate. For
        /// example, a local 23:30 reading at UTC+2 becomes 21:30 UTC and is then stored at 12:00
        /// UTC that same day. A reading whose MeasurementId already has an entry for that day only
        /// overwrites it when the value differs. An unchanged value writes nothing. The method
        /// always returns true.
        /// </summary>
        public bool Save(IEnumerable<MeasurementDataModel> measurementGroup, DateTime measurementDate)
        {
            var xDate = measurementDate.ToUniversalTime();
            var dateToSave = xDate.Date + new TimeSpan(12, 00, 00);

            // dateToSave is already UTC, so the conversion inside GetMeasurementDataForDate leaves
            // it unchanged and the lookup matches the same calendar day.
            var measurementsForMeasurementGroup = GetMeasurementDataForDate(dateToSave);

            foreach (var measurementAnswer in measurementGroup)
            {
                var existingMeasurementAnswer = measurementsForMeasurementGroup.FirstOrDefault(a => a.MeasurementId == measurementAnswer.MeasurementId);
                measurementAnswer.Date = dateToSave;
                measurementAnswer.DateModified = DateTime.UtcNow;

                if (existingMeasurementAnswer != null)
                {
                    if (existingMeasurementAnswer.Value != measurementAnswer.Value)
                    {
                        // Clearing IsSynced queues the changed value for the next SyncAsync.
                        // Reusing the existing Id makes the repository update that row instead of
                        // inserting a duplicate.
                        measurementAnswer.IsSynced = false;
                        measurementAnswer.Id = existingMeasurementAnswer.Id;
                        this._measurementDataRepository.UpdateEntity(measurementAnswer);
                    }
                }
                else
                {
                    var measurementAnswerForDb = Mapper.Map<MeasurementData>(measurementAnswer);
                    measurementAnswerForDb.DateCreated = DateTime.UtcNow;
                    this._measurementDataRepository.AddOrUpdate(measurementAnswerForDb);
                }
            }

            return true;
        }

        /// <summary>
        /// Matches on day-of-year plus year of the stored MeasurementDate, so any time on that day
        /// counts. Soft-deleted rows are excluded. The whole table is read and filtered in memory.
        /// </summary>
        public IEnumerable<MeasurementDataModel> GetMeasurementDataForDate(DateTime selectedDate)
        {
            var dateInDatabaseFormat = selectedDate.ToUniversalTime();
            return Mapper.Map<IEnumerable<MeasurementDataModel>>(
                _measurementDataRepository.GetAll().Where(a => !a.IsDeleted && a.MeasurementDate.DayOfYear == dateInDatabaseFormat.DayOfYear &&
                                                               a.MeasurementDate.Year == dateInDatabaseFormat.Year));
        }

        public IEnumerable<MeasurementDataModel> GetMeasurementDataByMeasurementId(int id)
        {
            return Mapper.Map<IEnumerable<MeasurementDataModel>>(_measurementDataRepository.GetAll().Where(a => !a.IsDeleted &&
                                                                                                                a.MeasurementId == id));
        }

        /// <summary>
        /// The row is only flagged as deleted here. The sync runs in the background and is not
        /// awaited, so the server removal happens later or on a later sync.
        /// </summary>
        public void SetIsDeleted(int measurementDataId)
        {
            this._measurementDataRepository.SetIsDeleted(measurementDataId, true);
            Task.Run(() => this.SyncAsync());
        }

         /// <summary>
         /// Returns at once when offline or when another sync holds the flag. Any exception ends
         /// the run without reaching the caller, and the finally block frees the flag only for the
         /// run that claimed it.
         /// </summary>
         public async Task SyncAsync()
        {
            var startedSync = false;
            try
            {
                if (CrossConnectivity.Current.IsConnected && Interlocked.CompareExchange(ref this._isSyncing, 1, 0) == 0)
                {
                    startedSync = true;

                    var unsyncedItems = this._measurementDataRepository.GetAllUnsyncedData();
                    if (unsyncedItems.Any())
                    {
                        var request = new MeasurementDataRequest()
                        {
                            Measurements = new List<MeasurementDataItemRequest>()
                        };

                        var deleteRequestIds = new List<int>();

                        // Unsynced rows fall into three cases. Live rows are posted. Deleted rows
                        // with a server id are deleted remotely. Deleted rows without a server id
                        // were never uploaded, so they are not sent and disappear when the local
                        // table is replaced below.
                        foreach (var unsyncedItem in unsyncedItems)
                        {
                            if (!unsyncedItem.IsDeleted)
                                request.Measurements.Add(Mapper.Map<MeasurementDataItemRequest>(unsyncedItem));
                            else if (unsyncedItem.ApiId.HasValue)
                                deleteRequestIds.Add(unsyncedItem.ApiId.Value);
                        }

                        // Posting runs before deleting, and both finish before the server list is
                        // fetched, so the fetched copy reflects this run's changes.
                        await PerformPostRequest(request);
                        await PerformDeleteRequests(deleteRequestIds);
                    }

                    var authtoken = await AuthenticationService.GetAuthTokenAsync();

                    var allMeasurements = await _measurementDataClient.GetAll(authtoken);
                    // A refused delete, or a reading saved during this sync, waits for the next sync
                    if (_measurementDataRepository.GetAllUnsyncedData().Any(a => !a.IsDeleted || a.ApiId.HasValue))
                        return;
                    // Replacing the whole table with the server copy also resets ids and sync
                    // flags to the server's values.
                    _measurementDataRepository.DeleteAll();
                    _measurementDataRepository.AddOrUpdateMany(Mapper.Map<IEnumerable<MeasurementData>>(allMeasurements));
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (startedSync)
                    this._isSyncing = 0;
            }
        }

        /// <summary>
        /// Each posted item is marked synced by the local Id it carries. If Post throws, no item is
        /// marked, and all of them are retried on the next sync.
        /// </summary>
        private async Task PerformPostRequest(MeasurementDataRequest measurementDataRequest)
        {
            if (measurementDataRequest.Measurements.Any())
            {
                var authToken = await AuthenticationService.GetAuthTokenAsync();
                await _measurementDataClient.Post(authToken, measurementDataRequest);
                foreach (var measurement in measurementDataRequest.Measurements)
                {
                    _measurementDataRepository.SetIsSynced(measurement.Id, true);
                }
            }
        }

        /// <summary>
        /// A token is fetched for every delete. Only deletes the server confirms remove the local
        /// row, and a refused delete stays unsynced, which blocks the table replacement in
        /// SyncAsync.
        /// </summary>
        private async Task PerformDeleteRequests(IEnumerable<int> deleteRequestIds)
        {
            if (deleteRequestIds.Any())
            {
                foreach (var deleteRequestId in deleteRequestIds)
                {
                    var authToken = await AuthenticationService.GetAuthTokenAsync();
                    if (await _measurementDataClient.Delete(authToken, deleteRequestId))
                        _measurementDataRepository.DeleteByApiId(deleteRequestId);
                }
            }
        }

        /// <summary>
        /// Measurements with no readings are left out, and groups left with no measurements are
        /// left out too. Data points are sorted by Date ascending. Each measurement triggers its
        /// own full read of the readings table.
        /// </summary>
        public List<MyDataMeasurementGroupModel> GetMyDataModels()
        {
            var measurementGroups = this.GetAllMeasurementGroups();
            var data = new List<MyDataMeasurementGroupModel>();
            foreach (var measurementGroup in measurementGroups)
            {
                var dataModels = new List<MyDataModel>();

                foreach (var measurement in measurementGroup.Measurements)
                {
                    var measurementData = GetMeasurementDataByMeasurementId(measurement.Id);
                    if (measurementData.Any())
                    {
                        var dataModel = new MyDataModel
                        {
                            DataPoints = measurementData.OrderBy(a => a.Date).ToList(),
                            Measurement = measurement
                        };

                        dataModels.Add(dataModel);
                    }
                }

                if (dataModels.Any())
                {
                    var group = new MyDataMeasurementGroupModel
                    {
                        Measurements = dataModels,
                        MeasurementGroup = measurementGroup
                    };

                    data.Add(group);
                }
            }

            return data;
        }
    }
}
