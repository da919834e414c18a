/*
 * Builds the single AutoMapper configuration that the rest of the app uses through the static
 * Mapper. RegisterMaps passes one lambda to Mapper.Initialize, and that lambda declares every
 * source-to-destination pair. The pairs form chains: API responses become data entities with
 * IsSynced forced to true and dates labelled UTC; entities become business models through custom
 * resolvers and local-time conversion; form fields are read with GetValue into models; and
 * entities become request bodies. Several ConstructUsing lambdas call the static Mapper.Map for
 * nested collections, so those inner maps are looked up only when a mapping runs, after Initialize
 * has finished. RegisterMaps therefore has to run before any Mapper.Map call.
 */
using AutoMapper;
using DallaVik.Business.Constants;
using DallaVik.Business.Models.Appointments;
using DallaVik.Business.Models.AccountLink;
using DallaVik.Business.Models.Mindfulness;
using DallaVik.Business.Models.MyData;
using DallaVik.Business.Models.Qol;
using DallaVik.Data.Entities;
using DallaVik.Droid.UI.AutoMapper.CustomResolvers;
using DallaVik.Droid.UI.Models.Forms;
using DallaVik.Droid.UI.Models.AccountLink;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DallaVik.ServiceAccess;
using DallaVik.Business.Models;
using ArticlePreviewModel = DallaVik.Business.Models.ArticlePreviewModel;
using DallaVik.ServiceAccess.Responses;
using DallaVik.ServiceAccess.Responses.Appointments;
using DallaVik.ServiceAccess.Responses.Article;
using DallaVik.ServiceAccess.Responses.LinkAccount;
using DallaVik.ServiceAccess.Responses.Measurement;
using DallaVik.ServiceAccess.Responses.Mindfulness;
using DallaVik.ServiceAccess.Responses.Qol;
using DallaVik.ServiceAccess.Requests;
using DallaVik.ServiceAccess.Requests.Appointments;
using DallaVik.ServiceAccess.Requests.LinkAccount;
using DallaVik.ServiceAccess.Requests.Measurements;
using MeasurementDataModel = DallaVik.Business.Models.MyData.MeasurementDataModel;
using MeasurementDataResponse = DallaVik.ServiceAccess.Responses.Measurement.MeasurementDataResponse;
using MeasurementGroupResponse = DallaVik.ServiceAccess.Responses.MeasurementGroupResponse;
using DallaVik.Droid.UI.ViewHolders;
using DallaVik.Droid.Business.Enums;
using DallaVik.Data.Enum;

namespace DallaVik.Droid.UI.AutoMapper
{
    /// <summary>
    /// Static holder for the app-wide map registration; it keeps no state beyond the question id
    /// format used by the QOL answer request map.
    /// </summary>
    public static class AutoMapperConfig
    {
        ///<summary>Formats the question id of a QOL answer: question-104</summary>
        private const string QUESTION_PREFIX = "question-{0}";

        /// <summary>
        /// Declares every map in one Initialize call, so any pair not listed here makes a later
        /// Mapper.Map call fail for that pair. Maps can be declared in any order, because nested
        /// maps are resolved when mapping runs, not while they are declared.
        /// </summary>
        public static void RegisterMaps()
        {
            // Everything inside this lambda is configuration only; no mapping happens until
            // callers invoke Mapper.Map.
            Mapper.Initialize(cfg =>
            {
                #region API model > Model mappings

                // The only member set explicitly is ApiUsername, taken from the numeric UserId
                // inside the wrapped token response and turned into a string; other members map by
                // matching names.
                cfg.CreateMap<ApiResponse<DallaVik.ServiceAccess.Responses.TokenResponse>, DallaVik.Business.Models.LoginResultModel>()
                    .ForMember(s => s.ApiUsername, c => c.MapFrom(m => m.Response.UserId.ToString()));

                // TermsAccepted is set to true whatever the source holds, so a request built from
                // this map always reports acceptance. Username becomes the request's Email, and
                // the two consent flags are renamed: optional consent becomes
                // DataResearchConsented and marketing consent becomes SubscribeToEmailMarketing.
                cfg.CreateMap<RegisterModel, DallaVik.ServiceAccess.Requests.RegisterRequest>()
                    .ForMember(s => s.Email, c => c.MapFrom(m => m.Username))
                    .ForMember(s => s.TermsAccepted, c => c.MapFrom(_ => true))
                    .ForMember(s => s.DataResearchConsented, c => c.MapFrom(a => a.HasConsentedOptional))
                    .ForMember(s => s.MemberType, c => c.MapFrom(m => m.MemberType))
                    .ForMember(s => s.FirstName, c => c.MapFrom(a => a.FirstName))
                    .ForMember(s => s.LastName, c => c.MapFrom(a => a.LastName))
                    .ForMember(s => s.SubscribeToEmailMarketing, c => c.MapFrom(a => a.HasConsentedMarketing));

                #endregion API model > Model mappings

                #region Form model > Business Mapping

                // Each form field is read through GetValue at the moment Map runs, so the model
                // holds whatever the user has typed at that point.
                cfg.CreateMap<LoginForm, LoginModel>()
                     .ForMember(s => s.Username, c => c.MapFrom(m => m.EmailField.GetValue()))
                     .ForMember(s => s.Password, c => c.MapFrom(m => m.PasswordField.GetValue()));

                // Only the email field is copied, so the model carries the address and nothing
                // else from the form.
                cfg.CreateMap<ForgottenPasswordForm, ForgottenPasswordModel>()
                    .ForMember(s => s.Email, c => c.MapFrom(m => m.EmailField.GetValue()));

                // Feeds the RegisterModel that the request map above turns into a RegisterRequest.
                // Only these four fields come from form fields; MemberType and the consent flags
                // are filled here only if RegisterForm has members with matching names.
                cfg.CreateMap<RegisterForm, RegisterModel>()
                    .ForMember(s => s.Username, c => c.MapFrom(m => m.EmailField.GetValue()))
                    .ForMember(s => s.Password, c => c.MapFrom(m => m.PasswordField.GetValue()))
                    .ForMember(s => s.FirstName, c => c.MapFrom(m => m.FirstNameField.GetValue()))
                    .ForMember(s => s.LastName, c => c.MapFrom(m => m.LastNameField.GetValue()));

                // Only the two name fields are taken from the form; every other UserModel member
                // is left to name matching.
                cfg.CreateMap<YourDetailsForm, UserModel>()
                    .ForMember(s => s.FirstName, c => c.MapFrom(m => m.FirstNameField.GetValue()))
                    .ForMember(s => s.LastName, c => c.MapFrom(m => m.LastNameField.GetValue()));

                // The response's Value becomes the item's Text, for example a response with Value
                // "A" gives an item with Text "A".
                cfg.CreateMap<DictionaryItemResponse, DictionaryItem>()
                    .ForMember(s => s.Text, c => c.MapFrom(m => m.Value));

                #endregion Form model > Business Mapping

                #region Model Mapping

                #region QOL Questions

                // Model > Entity
                cfg.CreateMap<QolQuestionSectionModel, QolQuestionSection>().ReverseMap();

                // ReverseMap adds the QolQuestion-to-model direction as well, but the explicit map
                // declared below with the text resolver supplies Question for that direction.
                cfg.CreateMap<QolQuestionModel, QolQuestion>().ReverseMap();

                // Model-to-entity only; the entity-to-model direction is declared separately in
                // the answer set region.
                cfg.CreateMap<QolAnswerModel, QolAnswer>();

                // Renames the API fields: QuestionText becomes Question and Order becomes Sort.
                // The section and questionnaire constructors below use this map for their nested
                // questions.
                cfg.CreateMap<QolQuestionResponse, QolQuestion>()
                    .ForMember(s => s.Question, c => c.MapFrom(m => m.QuestionText))
                    .ForMember(s => s.CarerQuestionText, c => c.MapFrom(m => m.CarerQuestionText))
                    .ForMember(s => s.Sort, c => c.MapFrom(m => m.Order));
                

                // The section is built through its constructor with questions already mapped by
                // the question map above. That inner Mapper.Map call runs only when a section
                // response is mapped, so the question map must exist by then. Order becomes Sort
                // and SectionText becomes SectionName.
                cfg.CreateMap<QolQuestionSectionResponse, QolQuestionSection>()
                    .ConstructUsing(x => new QolQuestionSection(Mapper.Map<IEnumerable<QolQuestion>>(x.Questions)))
                    .ForMember(s => s.SectionName, c => c.MapFrom(m => m.SectionText))
                    .ForMember(s => s.CarerSectionText, c => c.MapFrom(m => m.CarerSectionText))
                    .ForMember(s => s.Sort, c => c.MapFrom(m => m.Order));
                    

                // Builds the questionnaire from mapped sections and mapped answers. The answers
                // need the map to QuestionnaireAnswer declared at the end of this configuration,
                // and the sections use the section map above.
                cfg.CreateMap<QolQuestionnaireResponse, QolQuestionnaire>()
                    .ConstructUsing(x => new QolQuestionnaire(Mapper.Map<IEnumerable<QolQuestionSection>>(x.Sections),Mapper.Map<IEnumerable<QuestionnaireAnswer>>(x.Answers)));

                // Entity > Business
                cfg.CreateMap<QolQuestion, QolQuestionModel>()
                   .ForMember(s => s.Question, c => c.MapFrom<QuestionTextResolver>());

                // The section name comes from a resolver rather than a plain copy. Questions are
                // mapped one by one through the QolQuestion-to-model map, which also applies its
                // own text resolver.
                cfg.CreateMap<QolQuestionSection, QolQuestionSectionModel>()
                   .ForMember(s => s.SectionName, c => c.MapFrom<QuestionSectionNameResolver>())
                   .ForMember(s => s.Questions, c => c.MapFrom(m => m.Questions));

                // Copies possible answers by matching names for the questionnaire model.
                cfg.CreateMap<QuestionnaireAnswer, QuestionnaireAnswerModel>();

                // QuestionSections are mapped item by item through the section map above, so each
                // nested question and answer goes through its own map.
                cfg.CreateMap<QolQuestionnaire, QolQuestionnaireModel>()
                   .ForMember(s => s.QuestionSections, c => c.MapFrom(m => m.QuestionSections));

                // Each answer in the set is converted by the QolAnswer-to-request map that
                // follows, which rewrites its question id.
                cfg.CreateMap<QolAnswerSet, QolAnswerSetRequest>()
                    .ForMember(s => s.QuestionnaireId, c => c.MapFrom(m => m.QuestionnaireId))
                    .ForMember(s => s.Answers, c => c.MapFrom(m => m.Answers));

                // The numeric question id is formatted with QUESTION_PREFIX, so QuestionId 104 is
                // sent as "question-104".
                cfg.CreateMap<QolAnswer, QolAnswerRequest>()
                   .ForMember(s => s.QuestionId, c => c.MapFrom(m => string.Format(QUESTION_PREFIX, m.QuestionId)));

                #endregion QOL Questions

                #region Mindfulness

                // API > Data entity
                cfg.CreateMap<AudioFileMetaResponse, AudioFileMeta>()
                    .ForMember(s => s.MaxPlayingPosition, c => c.Ignore())
                    .ForMember(s => s.SeekPosition, c => c.Ignore());

                // The module is built with its content tags mapped through the ContentTag map in
                // the Content Tags region. AudioFiles are ignored, so this map leaves them
                // unfilled. IsSynced is true because the data came from the server.
                cfg.CreateMap<MindfulnessModuleResponse, MindfulnessModule>()
                    .ConstructUsing(x => new MindfulnessModule(Mapper.Map<IEnumerable<ContentTag>>(x.ContentTags)))
                    .ForMember(s => s.AudioFiles, c => c.Ignore())
                    .ForMember(s => s.IsSynced, c => c.MapFrom(_ => true));

                // Data entity > Business model
                cfg.CreateMap<AudioFileMeta, AudioFileMetaModel>()
                    .ForMember(s => s.AudioFileUrl, c => c.MapFrom<ModuleUrlResolver>())
                    .ForMember(s => s.IsDownloaded, c => c.MapFrom<IsDownloadedModuleResolver>());

                // The model is built from the entity's AudioFiles collection passed straight to
                // its constructor. No AudioFileMeta-to-model map is applied here, so the URL and
                // download resolvers are not run on this path.
                cfg.CreateMap<MindfulnessModule, MindfulnessModuleModel>()
                    .ConstructUsing(x => new MindfulnessModuleModel(x.AudioFiles));

                #endregion Mindfulness

                #region Article

                ///<summary> Api response > Article Data entity for API>DB saving. Used to save article data. </summary>
                cfg.CreateMap<ArticlePreviewResponse, Article>()
                    .ConstructUsing(x => new Article(Mapper.Map<IEnumerable<ContentTag>>(x.ContentTags)))
                    .ForMember(s => s.IsSynced, c => c.MapFrom(_ => true))
                    .ForMember(s => s.CreatedDate, c => c.MapFrom(m => DateTime.SpecifyKind(m.CreatedDate, DateTimeKind.Utc)));

                /// <summary> Entity > preview Model</summary>
                cfg.CreateMap<Article, ArticlePreviewModel>()
                    .ForMember(s => s.Title, c => c.MapFrom(m => m.TeaserTitle))
                    .ForMember(s => s.Teaser, c => c.MapFrom(m => m.TeaserDescription))
                    .ForMember(s => s.DateAndReadTimeText, c => c.MapFrom<DateReadTimeTextResolver>())
                    .ForMember(s => s.ImageUrl, c => c.MapFrom(m => m.ImageUrlSrc))
                    .ForMember(s => s.ColorResId, c => c.MapFrom<ArticlePreviewCardColorResolver>());

                /// <summary> Entity > Model</summary>
                cfg.CreateMap<Article, ArticleModel>()
                    .ForMember(s => s.DateAndReadTimeText, c => c.MapFrom<DateReadTimeArticleTextResolver>())
                    .ForMember(s => s.ContentTags, c => c.MapFrom(m => m.ContentTags))
                    .ForMember(s => s.HeroImageUrl, c => c.MapFrom<ArticleHeroImageResolver>());

                /// <summary> Api response > Article Model for Umb > API > Client read</summary>
                cfg.CreateMap<ArticleResponse, DallaVik.Data.Entities.Article>()
                    .ForMember(s => s.PageContent, c => c.MapFrom(m => m.PageContent))
                    .ForMember(s => s.Title, c => c.MapFrom(m => m.HeaderModel.Title))
                    .ForMember(s => s.Introduction, c => c.MapFrom(m => m.HeaderModel.Introduction))
                    .ForMember(s => s.HeroImageUrl, c => c.MapFrom(m => m.HeaderModel.HeroImageUrl))
                    .ForMember(s => s.HeroVideoEmbed, c => c.MapFrom(m => m.HeaderModel.HeroVideoEmbed))
                    .ForMember(s => s.IsSynced, c => c.MapFrom(_ => true));

                // Maps the API response straight to the model without going through the entity.
                // Unlike the entity map above, only Title is taken from HeaderModel. Introduction
                // and the hero fields are not pulled from the header here.
                cfg.CreateMap<ArticleResponse, ArticleModel>()
                    .ForMember(s => s.PageContent, c => c.MapFrom(m => m.PageContent))
                    .ForMember(s => s.Title, c => c.MapFrom(m => m.HeaderModel.Title));

                #endregion Article

                #region My Data

                #region User Profile

                // Name-matched copy; the reverse map that follows differs because it ignores Id.
                cfg.CreateMap<User, UserModel>();

                // Id is ignored so that mapping a model onto an existing User keeps the stored
                // key, and a new User keeps its default key.
                cfg.CreateMap<UserModel, User>()
                    .ForMember(s => s.Id, c => c.Ignore());

                // The server calls it DataResearchConsented while the entity calls it
                // HasOptionalConsented; other fields copy by name.
                cfg.CreateMap<ProfileSetupResponse, User>()
                    .ForMember(s => s.HasOptionalConsented, x => x.MapFrom(src => src.DataResearchConsented));

                // Needed by the profile setup request map that follows, which builds
                // PersonalDetails from the whole User.
                cfg.CreateMap<User, PersonalDetails>();

                // PersonalDetails is built by mapping the User itself through the
                // User-to-PersonalDetails map above; the remaining request fields come from the
                // User by name.
                cfg.CreateMap<User, ProfileSetupRequest>()
                    .ForMember(s => s.PersonalDetails, x => x.MapFrom(src => src));


                // First step of the interest chain from API response to stored interest; the next
                // map turns the stored interest into the display model.
                cfg.CreateMap<InterestResponse, PossibleInterest>();
                // Second step of the chain, from the stored interest to the model, by matching
                // names.
                cfg.CreateMap<PossibleInterest, InterestModel>();

                // Sends the user's stored InterestIds as the request's InterestNodeIds.
                cfg.CreateMap<User, InterestsRequest>()
                    .ForMember(s => s.InterestNodeIds, c => c.MapFrom(m => m.InterestIds));

                #endregion

                #region MeasurementData

                // Groups
                cfg.CreateMap<MeasurementGroup, MeasurementGroupModel>();

                // Name-matched copy, also used for each item when MeasurementGroup is mapped to
                // its model.
                cfg.CreateMap<Measurement, MeasurementModel>();

                // AddDataMeasurementViewHolder > entity
                cfg.CreateMap<AddDataMeasurementViewHolder, MeasurementDataModel>()
                    .ForMember(s => s.MeasurementId, c => c.MapFrom(m => m.MeasurementId))
                    .ForMember(s => s.Value, c => c.MapFrom(m => double.Parse(m.Input.Text.Replace(',', '.'), CultureInfo.InvariantCulture)));


                // Measurement  
                cfg.CreateMap<DallaVik.Data.Entities.MeasurementData, MeasurementDataModel>()
                    .ForMember(s => s.ViewType, x => x.MapFrom(_ => EDataListViewType.Data))
                    .ForMember(s => s.Date, x => x.MapFrom(m => m.MeasurementDate));

                // Reverse of the entity-to-model map above: Date goes back into MeasurementDate.
                // ViewType has no counterpart on the entity.
                cfg.CreateMap<MeasurementDataModel, DallaVik.Data.Entities.MeasurementData>()
                    .ForMember(s => s.MeasurementDate, x => x.MapFrom(m => m.Date));

                // Used by the group constructor that follows for each nested measurement.
                cfg.CreateMap<MeasurementResponse, Measurement>();

                // The group is built through its constructor with measurements mapped by the map
                // above, run at mapping time.
                cfg.CreateMap<MeasurementGroupResponse, MeasurementGroup>()
                    .ConstructUsing(x => new MeasurementGroup(Mapper.Map<IEnumerable<Measurement>>(x.Measurements)));


                /// <summary>Entity > API model</summary>
                cfg.CreateMap<DallaVik.Data.Entities.MeasurementData, MeasurementDataItemRequest>()
                    .ForMember(s => s.MeasurementDate, x => x.MapFrom(m => m.MeasurementDate))
                    .ForMember(s => s.MeasurementValueInputted, x => x.MapFrom(m => m.Value))
                    .ForMember(s => s.MeasurementNodeId, x => x.MapFrom(m => m.MeasurementId));

                /// <summary> API Response > Db measurement data mapping </summary>
                cfg.CreateMap<MeasurementDataResponse, DallaVik.Data.Entities.MeasurementData>()
                    .ForMember(s => s.Value, x => x.MapFrom(m => m.MeasurementValueInputted))
                    .ForMember(s => s.DateModified, x => x.MapFrom(m => m.DateUpdated))
                    .ForMember(s => s.ApiId, x => x.MapFrom(m => m.Id))
                    .ForMember(s => s.MeasurementId, x => x.MapFrom(m => m.MeasurementNodeId))
                    .ForMember(s => s.IsSynced, x => x.MapFrom(_ => true))
                    .ForMember(s => s.MeasurementDate, x => x.MapFrom(m => DateTime.SpecifyKind(m.MeasurementDate, DateTimeKind.Utc)));

                #endregion MeasurementData

                #region QOL Answer Set

                /// <summary> Collection API Response > Models </summary>
                cfg.CreateMap<QolAnswerSetResponse, DallaVik.Data.Entities.QolAnswerSet>()
                    .ForMember(s => s.IsSynced, x => x.MapFrom(_ => true))
                    .ForMember(s => s.Id, x => x.MapFrom(m => m.Id))
                    .ForMember(s => s.QuestionnaireId, x => x.MapFrom(m => m.UmbracoQuestionnaireNodeId))
                    .ForMember(s => s.DateCreated, x => x.MapFrom(m => DateTime.SpecifyKind(m.DateSubmitted, DateTimeKind.Utc)))
                    .ConstructUsing(x => new QolAnswerSet(Mapper.Map<IEnumerable<QolAnswer>>(x.QuestionAnswers)));

                /// <summary> Entity > Model </summary>
                cfg.CreateMap<QolAnswerSet, QolAnswerSetModel>()
                    .ForMember(s => s.DateCreated, c => c.MapFrom(m => m.DateCreated.LocalDateTime))
                    .ForMember(s => s.Answers, c => c.MapFrom(m => m.Answers));

                /// <summary> Entity > Model </summary>
                cfg.CreateMap<QolAnswer, QolAnswerModel>();

                /// <summary> Answer DB Save </summary>
                cfg.CreateMap<QolAnswerResponse, QolAnswer>()
                    .ForMember(s => s.Answer, x => x.MapFrom(m => m.Answer))
                    .ForMember(s => s.QuestionId, x => x.MapFrom(m => m.UmbracoQuestionNodeId));

                #endregion QOL Answer Set

                #region Appointments

                // Get responses > 
                cfg.CreateMap<AppointmentTextResponse, AppointmentType>()
                    .ForMember(s => s.Id, x => x.MapFrom(m => m.Id))
                    .ForMember(s => s.Text, x => x.MapFrom(m => m.DisplayText));

                // The same response type also feeds AppointmentType; both keep Id and take
                // DisplayText as Text.
                cfg.CreateMap<AppointmentTextResponse, AppointmentLocation>()
                    .ForMember(s => s.Id, x => x.MapFrom(m => m.Id))
                    .ForMember(s => s.Text, x => x.MapFrom(m => m.DisplayText));

                // DB models > model
                cfg.CreateMap<AppointmentLocation, KeyValuePair<int, string>>()
                    .ConstructUsing(kvp => new KeyValuePair<int, string>(kvp.Id, kvp.Text));

                // KeyValuePair has no settable members, so it is built in ConstructUsing. A type
                // with Id 3 becomes a pair with key 3 and its Text as the value; the location map
                // above works the same way.
                cfg.CreateMap<AppointmentType, KeyValuePair<int, string>>()
                    .ConstructUsing(kvp => new KeyValuePair<int, string>(kvp.Id, kvp.Text));

                // form > Business model
                cfg.CreateMap<AppointmentForm, AppointmentModel>()
                    .ForMember(s => s.AppointmentDate, x => x.MapFrom(m => (DateTime)m.AppointmentDate.GetValue()));

                // Business model > Entity
                cfg.CreateMap<AppointmentModel, Appointment>()
                    .ForMember(s => s.AppointmentDate, x => x.MapFrom(m => m.AppointmentDate))
                    .ForMember(s => s.LocationId, x => x.MapFrom(m => m.AppointmentLocationId))
                    .ForMember(s => s.TypeId, x => x.MapFrom(m => m.AppointmentTypeId));

                // Entity > Business model
                cfg.CreateMap<Appointment, AppointmentModel>()
                    .ForMember(s => s.AppointmentLocationId, x => x.MapFrom(m => m.LocationId))
                    .ForMember(s => s.AppointmentTypeId, x => x.MapFrom(m => m.TypeId))
                    .ForMember(s => s.ViewType, x => x.MapFrom(_ => EDataListViewType.Data))
                    .ForMember(s => s.AppointmentDate, x => x.MapFrom(m => m.AppointmentDate.ToLocalTime()));

                // Entity > API request body 
                cfg.CreateMap<Appointment, AppointmentRequest>()
                    .ForMember(s => s.LocationId, x => x.MapFrom(m => m.LocationId))
                    .ForMember(s => s.AppointmentDate, x => x.MapFrom(m => m.AppointmentDate))
                    .ForMember(s => s.TypeId, x => x.MapFrom(m => m.TypeId));

                // Entity > Entity
                cfg.CreateMap<Appointment, Appointment>();

                // Entity > API Request
                cfg.CreateMap<Appointment, AppointmentInsertRequest>()
                    .ForMember(s => s.LocationId, x => x.MapFrom(m => m.LocationId))
                    .ForMember(s => s.AppointmentDate, x => x.MapFrom(m => m.AppointmentDate))
                    .ForMember(s => s.TypeId, x => x.MapFrom(m => m.TypeId))
                    .ForMember(s => s.Id, x => x.MapFrom(m => m.ApiId.Value));

                // The server Id goes to ApiId and the local Id is ignored, so the local key is
                // never taken from the server. SpecifyKind only labels the date as UTC and does
                // not shift it. The entity-to-model map then shifts it with ToLocalTime: 09:00
                // labelled UTC shows as 11:00 on a UTC+2 device. Location and type ids come from
                // the nested objects.
                cfg.CreateMap<AllAppointmentResponse, Appointment>()
                    .ForMember(s => s.ApiId, x => x.MapFrom(m => m.Id))
                    .ForMember(s => s.AppointmentDate, x => x.MapFrom(m => DateTime.SpecifyKind(m.AppointmentDate, DateTimeKind.Utc)))
                    .ForMember(s => s.LocationId, x => x.MapFrom(m => m.AppointmentLocation.Id))
                    .ForMember(s => s.Id, x => x.Ignore())
                    .ForMember(s => s.IsSynced, x => x.MapFrom(_ => true))
                    .ForMember(s => s.TypeId, x => x.MapFrom(m => m.AppointmentType.Id));

                #endregion Appointments

                #region QoL Answers

                /// <summary> User Created Answers > Graph Line model </summary>
                cfg.CreateMap<QolAnswerSet, MeasurementDataModel>()
                        .ForMember(s => s.DateModified, x => x.MapFrom(m => m.DateModified.LocalDateTime))
                        .ForMember(s => s.Date, x => x.MapFrom(m => m.DateCreated.LocalDateTime))
                        .ForMember(s => s.Id, x => x.MapFrom(m => m.Id))
                        .ForMember(s => s.IsSynced, x => x.MapFrom(m => m.IsSynced))
                        .ForMember(s => s.MeasurementId, x => x.MapFrom(_ => Constants.QolMeasurementId))
                        .ForMember(s => s.Value, x => x.MapFrom(a => a.Answers.Sum(q => q.Answer)))
                        .ForMember(s => s.ViewType, x => x.MapFrom(_ => EDataListViewType.Data));

                #endregion QoL Answers

                #endregion My Data

                #region Link Accounts

                #region Features

                // Name-matched copy of the feature flags response.
                cfg.CreateMap<FeaturesResponse, Features>();

                #endregion Features

                #region Open

                // Email and name are read from the form fields when Map runs; the request has no
                // other explicit members.
                cfg.CreateMap<LinkAccountForm, CreateLinkRequest>()
                   .ForMember(s => s.Email, c => c.MapFrom(m => m.EmailField.GetValue()))
                   .ForMember(s => s.Name, c => c.MapFrom(m => m.NameField.GetValue()));

                #endregion

                #region Received

                // The server's link Id is stored as LinkId, and the local Id is ignored so the
                // entity keeps its own key.
                cfg.CreateMap<AccountLinkResponse, AccountLink>()
                    .ForMember(s => s.LinkId, c => c.MapFrom(m => m.Id))
                    .ForMember(s => s.Id, c => c.Ignore());

                // The stored status number is cast to EApprovalStatus. A C# enum cast does not
                // check the range, so a number with no matching member is kept as that number.
                cfg.CreateMap<AccountLink, LinkAccountModel>()
                    .ForMember(s => s.ApprovalStatus, c => c.MapFrom(m => (EApprovalStatus)m.ApprovalStatus));


                // Id is ignored and ViewType is fixed to Data, so every mapped link shows as a
                // data row in the list.
                cfg.CreateMap<LinkAccountModel, AccountLinkViewModel>()
                    .ForMember(s => s.Id, c => c.Ignore())
                    .ForMember(s => s.ViewType, x => x.MapFrom(_ => EDataListViewType.Data));


                #endregion

                #region Compare Account

                // Reads the registration form's email and password as login credentials, the same
                // fields RegisterForm-to-RegisterModel uses.
                cfg.CreateMap<RegisterForm, LoginModel>()
                    .ForMember(s => s.Password, c => c.MapFrom(m => m.PasswordField.GetValue()))
                    .ForMember(s => s.Username, c => c.MapFrom(m => m.EmailField.GetValue()));

                #endregion

                #endregion

                #region Quotes

                // The API's IsFavourited flag becomes the entity's IsFavourite; other fields copy
                // by name.
                cfg.CreateMap<QuoteResponse, Quote>()
                    .ForMember(s => s.IsFavourite, c => c.MapFrom(m => m.IsFavourited));

                // Quotee gets a "- " prefix for display, so "X" becomes "- X". DateAdded becomes
                // Date and ViewType is fixed to Data.
                cfg.CreateMap<Quote, QuoteModel>()
                    .ForMember(s => s.Date, c => c.MapFrom(m => m.DateAdded))
                    .ForMember(s => s.Quotee, c => c.MapFrom(m => "- " + m.Quotee))
                    .ForMember(s => s.ViewType, x => x.MapFrom(_ => EDataListViewType.Data));

                #endregion

                #region Content Tags

                // Used inside the module and article constructors, which map ContentTags
                // collections through this map.
                cfg.CreateMap<ContentTagResponse, ContentTag>();
                // Name-matched copy, also applied to the article model's ContentTags collection.
                cfg.CreateMap<ContentTag, ContentTagModel>();

                #endregion

                #endregion

                #region REVERSE MAPPINGS

                // Needed by the questionnaire constructor, which maps the response's answers into
                // QuestionnaireAnswer items with this map.
                cfg.CreateMap<PossibleAnswerResponse, QuestionnaireAnswer>();

                #endregion
            });
        }
    }
}
