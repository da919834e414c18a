/*
 * Keeps local copies of two questionnaires and the user's answer sets, and syncs both with the
 * server. The Qol and Hlq questionnaires share one repository and entity type and are told apart
 * only by the IsHlq flag. SaveFromServerAsync clears the stored questionnaires, sections and
 * questions and refetches both. SyncAsync posts unsynced answer sets, then replaces the local
 * answers with the server's copy. The read methods look up each questionnaire id by the IsHlq flag
 * and hand the questionnaire and its answer sets to a chart builder, or map the sets with
 * AutoMapper's static Mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using DallaVik.Business.Config.Models;
using DallaVik.Business.Enum;
using DallaVik.Business.Helpers.Measurement.Interfaces;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Models.Qol;
using DallaVik.DataAccess.Interfaces;
using DallaVik.Data.Entities;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Requests;
using Plugin.Connectivity;

namespace DallaVik.Business.Services
{
	public class QuestionnaireService : BaseAuthenticatedService, IQuestionnaireService
	{
		private readonly IQolQuestionnaireRepository _qolQuestionnaireRepository;
		private readonly IQolQuestionSectionRepository _qolQuestionSectionRepository;
		private readonly IQolQuestionRepository _qolQuestionRepository;
		private readonly IQuestionnaireAnswerSetRepository _qolAnswerSetRepository;
		private readonly IQolAnswerRepository _qolAnswerRepository;
		private readonly IQolClient _qolClient;
		private readonly IHlqClient _hlqClient;
		private readonly IHlqChartModelBuilder _hlqChartModelBuilder;
		private readonly IQolChartModelBuilder _qolChartModelBuilder;
		/// <summary>
		/// Re-entry guard for SyncAsync, cleared in its finally block.
		/// </summary>
		private bool _isSyncing;

		[Android.Runtime.Preserve]
		public QuestionnaireService(
			IQolQuestionnaireRepository qolQuestionnaireRepository,
			IQolQuestionSectionRepository qolQuestionSectionRepository,
			IQolQuestionRepository qolQuestionRepository,
			IQuestionnaireAnswerSetRepository qolAnswerSetRepository,
			IQolAnswerRepository qolAnswerRepository,
			IDictionaryItemService dictionary,
			IQolClient qolClient,
			IHlqClient hlqClient,
			IAccountClient accountClient,
			IAccountStoreHelper accountStoreHelper,
			IAuthenticationService authenticationService,
			IHlqChartModelBuilder hlqChartModelBuilder,
			IQolChartModelBuilder qolChartModelBuilder,
			ServiceConfig serviceConfig)
			: base(accountStoreHelper, accountClient, authenticationService, serviceConfig)
		{
			_qolClient = qolClient;
			_hlqClient = hlqClient;
			_qolQuestionnaireRepository = qolQuestionnaireRepository;
			_qolQuestionSectionRepository = qolQuestionSectionRepository;
			_qolQuestionRepository = qolQuestionRepository;
			_qolAnswerSetRepository = qolAnswerSetRepository;
			_qolAnswerRepository = qolAnswerRepository;
			_hlqChartModelBuilder = hlqChartModelBuilder;
			_qolChartModelBuilder = qolChartModelBuilder;
		}

		public QolQuestionnaireModel GetQuestionnaire(int id)
		{
			QolQuestionnaire questionnaire = _qolQuestionnaireRepository.GetById(id);
			QolQuestionnaireModel model = Mapper.Map<QolQuestionnaireModel>(questionnaire);
			
			return model;
		}

		/// <summary>
		/// Creation and modification times both get the same UTC moment. An empty answer list still
		/// stores a set with no answers. The returned id is the one on the entity AddOrUpdate gives
		/// back.
		/// </summary>
		public int SaveAnswers(int questionnaireId, IEnumerable<QolAnswerModel> answers)
		{
			var answerSet = new QolAnswerSet
			{
				QuestionnaireId = questionnaireId,
				DateCreated = DateTime.UtcNow,
				DateModified = DateTime.UtcNow
			};

			foreach (QolAnswerModel answer in answers)
			{
				QolAnswer entityAnswer = Mapper.Map<QolAnswer>(answer);
				answerSet.Answers.Add(entityAnswer);
			}

			var result = _qolAnswerSetRepository.AddOrUpdate(answerSet);
			
			return result.Id;
		}

		/// <summary>
		/// Returns false and leaves local data alone when no token is available. Otherwise the
		/// deletes run before both fetches, so the repositories hold only what the two fetches add
		/// afterwards.
		/// </summary>
		public async Task<bool> SaveFromServerAsync(string languageCode)
		{
			var authToken = await AuthenticationService.GetAuthTokenAsync();
			
			if (!string.IsNullOrEmpty(authToken))
			{
				_qolQuestionnaireRepository.DeleteAll();
				_qolQuestionSectionRepository.DeleteAll();
				_qolQuestionRepository.DeleteAll();

				// Qol is fetched and stored before Hlq.
				await GetQolQuestionnaireFromServer(authToken, languageCode);
				await GetHlqQuestionnaireFromServer(authToken, languageCode);

				return true;
			}
			return false;
		}

		private async Task GetQolQuestionnaireFromServer(string token, string languageCode)
		{
			var response = await _qolClient.GetQuestionnaire(token, languageCode);

			// Persist to db
			var questionnaire = Mapper.Map<QolQuestionnaire>(response);
			_qolQuestionnaireRepository.AddOrUpdate(questionnaire);
		}

		private async Task GetHlqQuestionnaireFromServer(string token, string languageCode)
		{
			var response = await _hlqClient.GetQuestionnaire(token, languageCode);

			var questionnaire = Mapper.Map<QolQuestionnaire>(response);
			// Both responses map to the same entity type, so this flag is what lets
			// GetHlqQuestionnaireId find this questionnaire and keeps GetQolQuestionnaireId from
			// picking it.
			questionnaire.IsHlq = true;
			_qolQuestionnaireRepository.AddOrUpdate(questionnaire);
		}

		/// <summary>
		/// Skipped when a sync is already running or the device reports no connection. The finally
		/// block clears the guard even if a call throws, so later syncs can still run.
		/// </summary>
		public async Task SyncAsync()
		{
			if (!_isSyncing && CrossConnectivity.Current.IsConnected)
			{
				_isSyncing = true;
				try
				{
					IEnumerable<QolAnswerSetRequest> requests = Mapper.Map<IEnumerable<QolAnswerSetRequest>>(_qolAnswerSetRepository.GetAllUnsyncedData().ToList());

					// Starts true and is ANDed with each post's result, so one failed post blocks
					// the pull below. With no unsynced sets it stays true and the pull goes ahead.
					// A fresh token is fetched for every request.
					var pushed = true;
					foreach (var request in requests)
					{
						var authToken = await AuthenticationService.GetAuthTokenAsync();
						pushed &= await _qolClient.PostAnswerSet(authToken, request);
					}

					// Pull down the lastest from the server.
					var token = await AuthenticationService.GetAuthTokenAsync();

					// The local answers are replaced only when every push succeeded and a token
					// exists. This keeps answers that failed to send from being wiped.
					if (pushed && !string.IsNullOrEmpty(token))
					{
						var values = await _qolClient.GetAnswerSets(token);
						var entity = Mapper.Map<IEnumerable<QolAnswerSet>>(values);

						// Save the data to the db
						_qolAnswerSetRepository.DeleteAll();
						_qolAnswerRepository.DeleteAll();
						_qolAnswerSetRepository.AddOrUpdateMany(entity);
					}
				}
				finally
				{
					_isSyncing = false;
				}
			}
		}

		public void DeleteAllAnswers(int questionnaireId)
		{
			_qolAnswerSetRepository.DeleteByQuestionnaireId(questionnaireId);
		}

		/// <summary>
		/// Depends on a non-Hlq questionnaire being stored, because GetQolQuestionnaireId uses
		/// First.
		/// </summary>
		public MyDataMeasurementGroupModel GetQolAsMeasurementGroupData()
		{
			var questionnaire = GetQuestionnaire(GetQolQuestionnaireId());
			var answerSets = _qolAnswerSetRepository.GetByQuestionnaireId(questionnaire.Id);
			var measurementGroup = _qolChartModelBuilder.GetMeasurementGroupModel(questionnaire, answerSets);
			return measurementGroup;
		}

		public MyDataMeasurementGroupModel GetHlqAsMeasurementGroupData()
		{
			var id = GetHlqQuestionnaireId();

			// With no Hlq questionnaire stored, the method returns null instead of a group.
			if (id.HasValue)
			{
				var questionnaire = GetQuestionnaire(id.Value);
				var answerSets = _qolAnswerSetRepository.GetByQuestionnaireId(questionnaire.Id);
				var measurementGroup = _hlqChartModelBuilder.GetMeasurementGroupModel(questionnaire, answerSets);
				return measurementGroup;
			}

			return null;
		}

		/// <summary>
		/// Maps each stored answer set of the Qol questionnaire to one measurement entry. The
		/// result is an empty list when there are no sets.
		/// </summary>
		public List<MeasurementDataModel> GetQolMeasurementData()
		{
			var measurementModelList = new List<MeasurementDataModel>();
			var answerSets = _qolAnswerSetRepository.GetByQuestionnaireId(GetQolQuestionnaireId());
			foreach (var answerSet in answerSets)
			{
				var formattedValue = Mapper.Map<MeasurementDataModel>(answerSet);
				measurementModelList.Add(formattedValue);
			}

			return measurementModelList;
		}

		public List<MeasurementDataModel> GetHlqMeasurementData()
		{
			var measurementModelList = new List<MeasurementDataModel>();

			// When no Hlq questionnaire is stored, the method returns an empty list.
			var id = GetHlqQuestionnaireId();

			if (id.HasValue)
			{
				var answerSets = _qolAnswerSetRepository.GetByQuestionnaireId(id.Value);
				foreach (var answerSet in answerSets)
				{
					var formattedValue = Mapper.Map<MeasurementDataModel>(answerSet);
					measurementModelList.Add(formattedValue);
				}
			}

			return measurementModelList;
		}

		public QolAnswerSetModel GetByAnswerSetId(int id)
		{
			var answerSet = Mapper.Map<QolAnswerSetModel>(_qolAnswerSetRepository.GetById(id));
			return answerSet;
		}

		/// <summary>
		/// First throws InvalidOperationException when no questionnaire with IsHlq false is stored.
		/// </summary>
		public int GetQolQuestionnaireId() => _qolQuestionnaireRepository.GetAll().First(a => !a.IsHlq).Id;

		/// <summary>
		/// Returns null when no stored questionnaire has IsHlq set.
		/// </summary>
		public int? GetHlqQuestionnaireId() => _qolQuestionnaireRepository.GetAll().FirstOrDefault(a => a.IsHlq)?.Id;
	}
}
