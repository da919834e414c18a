/*
 * Keeps the member's appointments in a local store, syncs them with the appointments API, and
 * fetches appointment types, locations and a PDF guide. Save marks records unsynced, and
 * SetIsDeleted flags a record deleted and starts a background sync. SyncWithServerAsync pushes
 * each unsynced record as a post, put or delete. When every push succeeded and no unsynced record
 * is left, it replaces the local store with the server's list. Post, Put and Delete turn any
 * failure into false, which blocks that replacement. The _isSyncing flag lets only one sync run at
 * a time; a call made during a sync returns at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Appointments;
using DallaVik.DataAccess.Interfaces;
using DallaVik.ServiceAccess;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests.Appointments;
using DallaVik.Data.Entities;
using Plugin.Connectivity;
using DallaVik.ServiceAccess.Config;
using System.Net;
using System.IO;
using Android.Runtime;


namespace DallaVik.Business.Services
{
    public class AppointmentsService : BaseAuthenticatedService, IAppointmentsService
    {
        private readonly IAppointmentsClient _appointmentsClient;

        private readonly IAppointmentsTypeRepository _appointmentTypeRepository;

        private readonly IAppointmentsLocationRepository _appointmentLocationRepository;

        private readonly IAppointmentsRepository _appointmentRepository;

        private readonly IDictionaryItemService _dictionary;

        private readonly ApiConfig _apiConfig;


        /// <summary>
        /// 0 when no sync runs and 1 while one does. Only SyncWithServerAsync changes it:
        /// Interlocked.CompareExchange sets it, and its finally block clears it.
        /// </summary>
        private int _isSyncing;

        [Preserve]
        public AppointmentsService(
            IAppointmentsClient appointmentsClient,
            IAppointmentsTypeRepository appointmentTypeRepository,
            IAppointmentsLocationRepository appointmentLocationRepository,
            IAppointmentsRepository appointmentRepository,
            IDictionaryItemService dictionaryItemService,
            IAccountStoreHelper accountStoreHelper,
            IAccountClient accountClient,
            IAuthenticationService authenticationService,
            ServiceConfig serviceConfig, 
            ApiConfig apiConfig) :
            base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
        {
            _appointmentsClient = appointmentsClient;
            _appointmentTypeRepository = appointmentTypeRepository;
            _appointmentLocationRepository = appointmentLocationRepository;
            _appointmentRepository = appointmentRepository;
            _dictionary = dictionaryItemService;
            _apiConfig = apiConfig; 
        }

        /// <summary>
        /// We only ever get the locations and types from server as we never need to update any local ones
        /// </summary>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public async Task GetAppointmentsDataFromServerAsync(string languageCode)
        {
            // When offline or without a token, the method returns without fetching, and the stored
            // types and locations stay as they are. Errors from the client call are not caught
            // here, so they reach the caller.
            if (CrossConnectivity.Current.IsConnected)
            {
                var authToken = await AuthenticationService.GetAuthTokenAsync();
                if (!String.IsNullOrEmpty(authToken))
                {
                    var data = await _appointmentsClient.GetAppointmentsDataAsync(authToken, languageCode);
                    var locations = Mapper.Map<IEnumerable<AppointmentLocation>>(data.Locations);
                    var types = Mapper.Map<IEnumerable<AppointmentType>>(data.Types);
                    _appointmentTypeRepository.AddOrUpdateMany(types);
                    _appointmentLocationRepository.AddOrUpdateMany(locations);
                }
            }
        }

        /// <summary>
        /// Makes no server call. Both lists come from what GetAppointmentsDataFromServerAsync last
        /// stored, turned into id and text pairs by the mapper.
        /// </summary>
        public AppointmentDataModel GetAppointmentDataModel()
        {
            var types = _appointmentTypeRepository.GetAll();
            var locations = _appointmentLocationRepository.GetAll();

            return new AppointmentDataModel
            {
                AppointmentTypes = Mapper.Map<IEnumerable<KeyValuePair<int, string>>>(types),
                AppointmentLocations = Mapper.Map<IEnumerable<KeyValuePair<int, string>>>(locations)
            };
        }

        public bool Save(AppointmentModel model)
        {
            //Everything is saved locally in UTC and Synced in the same manner
            var newAppointmentUtcDate = model.AppointmentDate.ToUniversalTime();

            //always save locally
            if (model.Id != 0)
            {
                model.AppointmentDate = newAppointmentUtcDate;
                _appointmentRepository.UpdateEntity(model);
                _appointmentRepository.SetIsSynced(model.Id, false); //Edited so resync
            }
            else
            {
                var appointment = Mapper.Map<Appointment>(model);
                appointment.AppointmentDate = newAppointmentUtcDate;
                appointment.IsSynced = false;
                appointment.Id = 0;
                appointment.DateCreated = DateTimeOffset.UtcNow;

                _appointmentRepository.AddOrUpdate(appointment);
            }

            // Every path that finishes returns true. A repository failure would show up as an
            // exception, not as false.
            return true;
        }

        public async Task SyncWithServerAsync()
        {
            // CompareExchange writes 1 only when the flag is still 0. A second caller that arrives
            // mid-sync sees 1, skips the block and returns at once without waiting.
            if (CrossConnectivity.Current.IsConnected && Interlocked.CompareExchange(ref _isSyncing, 1, 0) == 0)
            {
                try
                {
                    //Push all waiting data
                    var pushed = true;
                    var unsyncedAppointments = _appointmentRepository.GetAllUnsyncedData();

                    if (unsyncedAppointments.Any())
                    {
                        var records = Mapper.Map<IEnumerable<Appointment>>(unsyncedAppointments);

                        foreach (var record in records)
                        {
                            // The branch depends on ApiId and IsDeleted. With no ApiId and
                            // deleted, the record is only removed locally, because the server
                            // never saw it. With no ApiId, it is posted. With an ApiId and not
                            // deleted, it is put. With an ApiId and deleted, it is deleted on the
                            // server.
                            if (!record.ApiId.HasValue && record.IsDeleted)
                            {
                                //Appointment has been created and destroyed before leaving device
                                _appointmentRepository.DeleteByApiId(record.Id);
                            }
                            else if (!record.ApiId.HasValue)
                            {
                                // With &=, one false keeps pushed false for the rest of the sync,
                                // though the loop still tries every remaining record. For example,
                                // a post that succeeds, a put that fails and a delete that
                                // succeeds leave pushed false.
                                pushed &= await Post(record);
                            }
                            else if (!record.IsDeleted)
                            {
                                pushed &= await Put(record);
                            }
                            else
                            {
                                pushed &= await Delete(record);
                            }
                        }
                    }

                    //Then request new one incase more have been added
                    var authToken = await AuthenticationService.GetAuthTokenAsync();
                    // The server list is pulled only after every push succeeded. Otherwise the
                    // local records stay as they are, and the next sync retries them.
                    if (pushed && !String.IsNullOrEmpty(authToken))
                    {
                        var response = await _appointmentsClient.GetAll(authToken);

                        var items = Mapper.Map<IEnumerable<Appointment>>(response);

                        //Replacing now would lose one saved during this sync, or not sent: it waits for the next sync
                        if (_appointmentRepository.GetAllUnsyncedData().Any())
                        {
                            return;
                        }

                        // Clearing first and then adding the server's items makes the local store
                        // match the server's list exactly. This includes ApiIds and whatever sync
                        // state the mapper gives the items.
                        _appointmentRepository.DeleteAll();
                        _appointmentRepository.AddOrUpdateMany(items);
                    }
                }
                finally
                {
                    // This runs on exceptions and on the early return too, so a failed or skipped
                    // pull never leaves later syncs locked out.
                    _isSyncing = 0;
                }
            }
        }

        /// <summary>
        /// Removes the appointment on the server first, and locally only if the server reports
        /// success. The result is the repository's answer. It is false when there is no token, when
        /// the server returns false, or when anything throws.
        /// </summary>
        private async Task<bool> Delete(Appointment record)
        {
            try
            {
                var authToken = await AuthenticationService.GetAuthTokenAsync();
                if (!String.IsNullOrEmpty(authToken))
                {
                    var result = await _appointmentsClient.Delete(authToken, record.ApiId.Value);
                    if (result)
                    {
                        return _appointmentRepository.DeleteByApiId(record.Id);
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The sync flag is set only after the server accepts the put. With no token, nothing is
        /// sent and the stored record keeps its unsynced state.
        /// </summary>
        private async Task<bool> Put(Appointment record)
        {
            var appointmentId = record.Id; //Don't start sending around records that will change!
            var request = Mapper.Map<AppointmentInsertRequest>(record);
            try
            {
                var authToken = await AuthenticationService.GetAuthTokenAsync();
                if (!String.IsNullOrEmpty(authToken))
                {
                    await _appointmentsClient.Put(authToken, request);
                    _appointmentRepository.SetIsSynced(appointmentId, true);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the id the server gives back as ApiId. From then on, SyncWithServerAsync sends
        /// later edits of this record through Put and its deletion through Delete.
        /// </summary>
        private async Task<bool> Post(Appointment record)
        {
            var request = Mapper.Map<AppointmentRequest>(record);
            try
            {
                var authToken = await AuthenticationService.GetAuthTokenAsync();
                if (!String.IsNullOrEmpty(authToken))
                {
                    var item = await _appointmentsClient.Post(authToken, request);

                    // The stored record is read again by its local Id and mapped to a fresh
                    // Appointment. The ApiId and sync flag are then written through UpdateEntity.
                    var localObject = Mapper.Map<Appointment>(_appointmentRepository.GetById(record.Id));
                    localObject.ApiId = item.Id;
                    localObject.IsSynced = true;
                    _appointmentRepository.UpdateEntity(localObject);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Soft-deleted appointments are left out. Each remaining item gets its location and type
        /// text by matching ids against the stored lists, and the text is null when no id matches.
        /// </summary>
        public IEnumerable<AppointmentModel> GetAll()
        {
            //Mapper probably shouldn't access the DB... though with the IEnumerable I suppose it doesn't actually perform the querys until needed
            var items = Mapper.Map<IEnumerable<AppointmentModel>>(_appointmentRepository.GetAll().Where(a => !a.IsDeleted));

            var locations = _appointmentLocationRepository.GetAll();
            var types = _appointmentTypeRepository.GetAll();
            
            foreach (var item in items)
            {
                item.AppointmentLocation = locations.FirstOrDefault(a => a.Id == item.AppointmentLocationId)?.Text;
                item.AppointmentType = types.FirstOrDefault(a => a.Id == item.AppointmentTypeId)?.Text;
            }

            return items;
        }
       
        public AppointmentModel GetById(int appointmentId)
        {
            return Mapper.Map<AppointmentModel>(_appointmentRepository.GetById(appointmentId));
        }

        public IEnumerable<AppointmentModel> GetFutureAppointmentsOrdered()
        {
            var allItems = GetAll();

            // Midnight local time today. The comparison is strictly greater, so an appointment at
            // 09:00 today is included, while one at 23:00 yesterday, or exactly at midnight, is
            // not.
            var startOfToday = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, 0);

            return allItems.Where(a => a.AppointmentDate > startOfToday).OrderBy(a => a.AppointmentDate);
        }

        /// <summary>
        /// The record is only flagged here, and SyncWithServerAsync later decides between a
        /// local-only removal and a server delete. Task.Run is not awaited, so this returns before
        /// the sync ends. If a sync is already running, the new one returns at once, and the
        /// deletion waits for a later sync.
        /// </summary>
        public void SetIsDeleted(int appointmentId)
        {
            _appointmentRepository.SetIsDeleted(appointmentId, true);

            //Start a thread to do backround sync
            Task.Run(SyncWithServerAsync);
        }

        /// <summary>
        /// CompleteAction runs from the download's completion event. It receives null when the
        /// download failed or was cancelled, and the saved file path otherwise.
        /// </summary>
        public void DownloadAppointmentGuide(Action<String> CompleteAction)
        {
            var downloader = new WebClient();

            downloader.DownloadDataCompleted += (s, e) =>
            {
                //A failed or cancelled download has no result to store
                if (e.Error != null || e.Cancelled)
                {
                    CompleteAction.Invoke(null);
                    return;
                }

                //store the file immediately
                var bytes = e.Result;
             
                // The name starts with minutes, hours, day, month and two-digit year, joined by
                // underscores, followed by the dictionary suffix. Two downloads in the same minute
                // share a name, and WriteAllBytes overwrites the first.
                var filepath = Path.Combine(Config.ExternalFilesDirectory, DateTime.Now.ToString("mm_HH__dd_MM_yy_") + _dictionary.Get("AppointmentGuideFileNameSuffix"));
                if (!File.Exists(Config.ExternalFilesDirectory))
                {
                    // CreateDirectory also creates missing parent folders and does nothing when
                    // the folder already exists.
                    Directory.CreateDirectory(Config.ExternalFilesDirectory);
                }

                File.WriteAllBytes(filepath, bytes);

                //Tell anyone that cares we are donesos
                CompleteAction.Invoke(filepath);
            };

            // The URL is built by plain concatenation. WebsiteUrl and the route together must form
            // an absolute URI, or the Uri constructor throws before any download starts.
            var uri = new Uri(_apiConfig.WebsiteUrl + Constants.Constants.AppointmentPdfGuideRoute);
            downloader.DownloadDataAsync(uri);
        }
    }
}
