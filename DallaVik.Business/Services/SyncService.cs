/*
 * Coordinates syncing across the app's feature services. ForegroundSync calls each service's
 * server pull or sync in a fixed order. BackgroundSync deletes downloaded mindfulness audio files
 * that no stored module still points to. Each path has its own bool guard that skips a second call
 * of the same kind while one is running, and both do nothing when the device reports no
 * connection. Exceptions are caught and dropped, so callers get no signal of failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Interfaces;
using DallaVik.ServiceAccess.Interfaces;
using Plugin.Connectivity;
using System.Threading.Tasks;
using DallaVik.Business.Models;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.ServiceAccess.Requests;

namespace DallaVik.Business.Services
{
	public class SyncService : BaseAuthenticatedService, ISyncService
	{
		/// <summary>
		/// Search pattern for DirectoryInfo.GetFiles, so only files ending in .mp3 are considered
		/// for deletion.
		/// </summary>
		private const string MINDFULNESS_MODULE_FILE_EXTENSION = "*.mp3";
		private bool _isSyncingBackground;
		private bool _isSyncingForeground;

		private readonly IQuestionnaireService _qolService;
		private readonly IUserService _userService;
		private readonly IInterestsService _interestsService;
		private readonly IMeasurementService _measurementService;
		private readonly IBaseFavouritableService<ArticlePreviewModel> _articlesService;
		private readonly IBaseFavouritableService<MindfulnessModuleModel> _mindfulnessModuleService;
		private readonly IAppointmentsService _appointmentsService;
		private readonly IFeaturesService _featuresService;
		private readonly ILinkAccountService _linkAccountService;
		private readonly IQuoteService _quoteService;

		[Android.Runtime.Preserve]
		public SyncService(
			IAccountStoreHelper accountStoreHelper,
			IAccountClient accountClient,
			IQuestionnaireService qolService,
			IUserService userService,
			IMindfulnessModuleService mindfulnessModuleService,
			IInterestsService interestsService,
			IArticlesService articlesService,
			IMeasurementService measurementService,
			IAppointmentsService appointmentsService,
			IFeaturesService featuresService,
			ILinkAccountService linkAccountService,
			IQuoteService quoteService,
			IAuthenticationService authenticationService,
			ServiceConfig serviceConfig)
			: base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
		{
			_qolService = qolService;
			_userService = userService;
			_mindfulnessModuleService = mindfulnessModuleService;
			_interestsService = interestsService;
			_articlesService = articlesService;
			_measurementService = measurementService;
			_appointmentsService = appointmentsService;
			_featuresService = featuresService;
			_linkAccountService = linkAccountService;
			_quoteService = quoteService;
		}

		/// <summary>
		/// The services run one after another in the listed order. An exception in any of them
		/// skips the rest, is swallowed by the inner catch, and the guard is then cleared so a
		/// later call can run.
		/// </summary>
		public async Task ForegroundSync(string languageCode)
		{
			try
			{
				if (!_isSyncingForeground && CrossConnectivity.Current.IsConnected)
				{
					try
					{
						_isSyncingForeground = true;
						await _interestsService.SavePossibleInterestsFromServerAsync(languageCode);
						await _qolService.SaveFromServerAsync(languageCode);
						await _articlesService.SyncWithServerAsync(languageCode);
						await _mindfulnessModuleService.SyncWithServerAsync(languageCode);
						await _userService.SyncAsync(languageCode);
						await _appointmentsService.GetAppointmentsDataFromServerAsync(languageCode);
						await _measurementService.SaveMeasurementGroupsFromServerAsync(languageCode);
						await _featuresService.PullFromServerAsync();
						await _linkAccountService.PullFromServerAsync();
						await _quoteService.SyncWithServerAsync(languageCode);
					}
					catch (Exception)
					{

					}
					_isSyncingForeground = false;
				}
			}
			catch (Exception)
			{

			}
		}


		/// <summary>
		/// Returns at once, because the cleanup runs on a thread-pool task that the caller cannot
		/// await. The guard is cleared in finally whether or not the cleanup throws.
		/// </summary>
		public void BackgroundSync()
		{
			Task.Run(() =>
			{
				if (!_isSyncingBackground && CrossConnectivity.Current.IsConnected)
				{
					try
					{
						_isSyncingBackground = true;
						DeleteOldMindfulnessModules();
					}
					catch (Exception)
					{

					}
					finally
					{
						_isSyncingBackground = false;
					}
				}
			});
		}

		private void DeleteOldMindfulnessModules()
		{
			// The cast works because the constructor stores an IMindfulnessModuleService in this
			// field, which is only typed as the base favouritable interface.
			IEnumerable<MindfulnessModuleModel> mindfulnessModuleModelList = ((IMindfulnessModuleService)_mindfulnessModuleService).GetAllMindfulnessModules();
			var mindfulnessModuleModelListPaths = new List<string>();
			var folderPath = string.Format(Config.ModuleDocumentsPath, Config.FilesDirectory);

			foreach (MindfulnessModuleModel mindfulnessModuleModel in mindfulnessModuleModelList)
			{
				// The expected file name is built from the media id and the audio file version. A
				// file saved for an older version therefore has a different name and is deleted
				// below.
				var fileName = string.Format(
					Config.ModuleNameFormatted,
					mindfulnessModuleModel.AudioFileMeta.MediaId,
					mindfulnessModuleModel.AudioFileMeta.AudioFileVersion);
				var filePath = Path.Combine(folderPath, fileName);

				mindfulnessModuleModelListPaths.Add(filePath);
			}

			var directoryInfo = new DirectoryInfo(folderPath);
			if (directoryInfo.Exists)
			{
				FileInfo[] fileInfoList = directoryInfo.GetFiles(MINDFULNESS_MODULE_FILE_EXTENSION);

				foreach (FileInfo fileInfo in fileInfoList)
				{
					// List.Contains compares ordinally against FileInfo.FullName. A file survives
					// only if its full path string exactly matches one built above, so a stored
					// module with no matching file deletes nothing.
					if (!mindfulnessModuleModelListPaths.Contains(fileInfo.FullName))
					{
						fileInfo.Delete();
					}
				}
			}
		}
	}
}
