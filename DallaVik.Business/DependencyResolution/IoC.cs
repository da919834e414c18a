/*
 * Fills the shared Unity container in two stages. Initialize loads the active config, gives its
 * API settings one HttpClient built on native handlers, and registers that ApiConfig together with
 * an unencrypted Realm configuration for dictionary items, helpers, account and dictionary clients
 * and a few single-instance services. InitializeForUser runs Initialize again and then adds a
 * Realm configuration derived from the user name, the repositories bound to it, and the remaining
 * clients and services. Repositories pick their database by the name of a RealmConfiguration
 * registration, and clients receive the one registered ApiConfig.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Linq;
using System.Text;

using DallaVik.Business.Constants;
using DallaVik.DataAccess.Interfaces;
using DallaVik.DataAccess.Repositories.Base;
using DallaVik.Business.Services;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Config.Models;
using DallaVik.ServiceAccess.Config;
using DallaVik.ServiceAccess.Interfaces;
using DallaVik.ServiceAccess.Clients;
using System.Security.Cryptography;
using Realms;
using Unity;
using DallaVik.Business.Helpers.Measurement.Interfaces;
using DallaVik.Business.Helpers.Measurement;
using DallaVik.DataAccess.Repositories;
using DallaVik.Business.Helpers;

namespace DallaVik.Business.DependencyResolution
{
    public static class IoC
    {
        /// <summary>
        /// Names under which the two RealmConfiguration instances are registered; repositories look
        /// them up by these exact names through ResolvedParameter, so each name must match its
        /// lookup.
        /// </summary>
        private const string USER_REALM_CONFIGURATION_NAME = "UserRealmConfiguration";
        private const string DEFAULT_REALM_CONFIGURATION_NAME = "DefaultRealmConfiguration";

        /// <summary>
        /// Initialize creates a container only while this is null, so a container already set keeps
        /// its registrations and has them registered again on top.
        /// </summary>
        public static UnityContainer Container { get; set; }

        /// <summary>
        /// May run several times, because InitializeForUser calls it on every call. Each run
        /// reloads the config and builds a new HttpClient, and each registration replaces the
        /// earlier one for the same type and name.
        /// </summary>
        public static void Initialize()
        {
            if (Container == null)
            {
                Container = new UnityContainer();
            }

            // Reads config.json through the resource file provider, with the DALLAVIK_API_ROOT
            // override already applied.
            ActiveConfig activeConfig = Config.Models.Config.GetActiveConfig();

            var nativeCookieHandler = new ModernHttpClient.NativeCookieHandler();

            // Requests through this handler keep their cookies in the native cookie handler
            // created just above.
            var nativeMessageHandler = new ModernHttpClient.NativeMessageHandler(false, false, nativeCookieHandler);

            // BaseAddress is built from Api.Root, so an empty or relative Root throws here.
            // Responses buffered beyond 256000 bytes fail, and requests give up after five
            // minutes.
            activeConfig.Api.HttpClient = new HttpClient(nativeMessageHandler)
            {
                MaxResponseContentBufferSize = 256000,
                Timeout = TimeSpan.FromMinutes(5),
                BaseAddress = new Uri(activeConfig.Api.Root)
            };

            // Registered as an instance, so every client built with
            // InjectionConstructor(typeof(ApiConfig)) gets this same object and its HttpClient.
            Container.RegisterInstance(activeConfig.Api);

            // Registered by name, so only constructors that ask for
            // DEFAULT_REALM_CONFIGURATION_NAME receive it.
            Container.RegisterInstance(DEFAULT_REALM_CONFIGURATION_NAME, GetDefaultRealmConfiguration());

            // Uses the default transient lifetime, so each resolve creates a new helper;
            // GetRealmConfiguration depends on this registration being present.
            Container.RegisterType<IAccountStoreHelper, AccountStoreHelper>();

            Container.RegisterType<IQolChartModelBuilder, QolChartModelBuilder>();

            Container.RegisterType<IHlqChartModelBuilder, HlqChartModelBuilder>();


            // InjectionConstructor(typeof(ApiConfig)) selects the constructor that takes a single
            // ApiConfig and fills it with the registered instance.
            Container.RegisterType<IAccountClient, AccountClient>(
               new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IDictionaryItemClient, DictionaryItemClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            // Bound to the default realm, so dictionary items stay outside any user's database.
            Container.RegisterType<IDictionaryItemRepository, DictionaryItemRepository>(
               new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(DEFAULT_REALM_CONFIGURATION_NAME)));

           // ContainerControlledLifetimeManager keeps a single instance per registration, created
           // on the first resolve and reused afterwards.
           Container.RegisterType<IAccountService, AccountService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

           Container.RegisterType<IDictionaryItemService, DictionaryItemService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IGridContentService, GridContentService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IAuthenticationService, AuthenticationService>(new Unity.Lifetime.ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Initialize has to run first because GetRealmConfiguration resolves IAccountStoreHelper
        /// from the container. A later call with another name replaces the user realm registration,
        /// so repositories resolved after that open the other user's file.
        /// </summary>
        public static void InitializeForUser(string username)
        {
            Initialize();

            // The configuration object is created once here and handed to every repository that
            // resolves this name.
            Container.RegisterInstance(USER_REALM_CONFIGURATION_NAME, GetRealmConfiguration(username));
            
            // Every user-data repository from here on takes the per-user realm by name, so its
            // data lives in that user's encrypted file.
            Container.RegisterType<IUserRepository, UserRepository>(
                new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IQolQuestionSectionRepository, QolQuestionSectionRepository>(
                new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IQolQuestionnaireRepository, QolQuestionnaireRepository>(
                new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IQolQuestionRepository, QolQuestionRepository>(
                new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IQuestionnaireAnswerSetRepository, QuestionnaireAnswerSetRepository>(
                new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IQolAnswerRepository, QuestionnaireAnswerRepository>(
                new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IMindfulnessModuleRepository, MindfulnessModuleRepository>(
                new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IArticleRepository, ArticleRepository>(
                new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IPossibleInterestsRepository, PossibleInterestsRepository>(
                new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IMeasurementGroupRepository, MeasurementGroupRepository>(
               new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IMeasurementDataRepository, MeasurementDataRepository>(
               new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IAppointmentsTypeRepository, AppointmentsTypeRepository>(
               new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IAppointmentsLocationRepository, AppointmentsLocationRepository>(
               new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IAppointmentsRepository, AppointmentRepository>(
              new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IFeaturesRepository, FeaturesRepository>(
              new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IAccountLinkRepository, AccountLinkRepository>(
              new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));

            Container.RegisterType<IQuoteRepository, QuoteRepository>(
              new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(USER_REALM_CONFIGURATION_NAME)));


            // Registered again with the default realm, the same as in Initialize, so user setup
            // never moves dictionary items into the per-user database.
            Container.RegisterType<IDictionaryItemRepository, DictionaryItemRepository>(
               new Unity.Injection.InjectionConstructor(new Unity.Injection.ResolvedParameter<RealmConfiguration>(DEFAULT_REALM_CONFIGURATION_NAME)));


            // All of these clients share the registered ApiConfig and therefore one HttpClient and
            // its cookie handler.
            Container.RegisterType<IQolClient, QolClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IMindfulnessModuleClient, MindfulnessModuleClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IArticlesClient, ArticlesClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IUserClient, UserClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IInterestsClient, InterestsClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IFavouritesClient, FavouritesClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IMeasurementClient, MeasurementClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IMeasurementDataClient, MeasurementDataClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IAppointmentsClient, AppointmentsClient>(
                new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IFeaturesClient, FeaturesClient>(
               new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<ILinkAccountClient, LinkAccountClient>(
               new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IQuoteClient, QuoteClient>(
              new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));

            Container.RegisterType<IHlqClient, HlqClient>(
             new Unity.Injection.InjectionConstructor(typeof(ApiConfig)));


            // Single-instance services; AccountService is registered again here with the same
            // lifetime it has in Initialize.
            Container.RegisterType<IAccountService, AccountService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IQuestionnaireService, QuestionnaireService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IMindfulnessModuleService, MindfulnessModuleService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IArticlesService, ArticlesService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IUserService, UserService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IInterestsService, InterestsService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<ISyncService, SyncService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IInterestsService, InterestsService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IMeasurementService, MeasurementService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IFavouritesService, FavouritesService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IAppointmentsService, AppointmentsService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IFeaturesService, FeaturesService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<IQuoteService, QuoteService>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            Container.RegisterType<ILinkAccountService, LinkAccountService>(new Unity.Lifetime.ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Builds the per-user Realm configuration; the same user name always leads to the same
        /// file name and so to the same database.
        /// </summary>
        private static RealmConfiguration GetRealmConfiguration(string username)
        {
            Guid usernameGuid = GetDeterministicGuid(username);

            // Guid.ToString gives 36 characters, 32 hex digits and 4 hyphens; doubling them gives
            // a 72-character file name.
            string fileName = usernameGuid.ToString();
            fileName += fileName;

            var realmConfig = new RealmConfiguration(fileName);

            // With ShouldDeleteIfMigrationNeeded false, a database whose schema differs from these
            // classes is neither wiped nor silently reused, so this number has to move whenever an
            // entity changes.
            realmConfig.SchemaVersion = 12;
            // A random key kept per user in the account store; a database made before that keeps the
            // key it was made with, which came from its file name.
            realmConfig.EncryptionKey = Container.Resolve<IAccountStoreHelper>().GetRealmEncryptionKey(username,
                File.Exists(realmConfig.DatabasePath) ? Encoding.UTF8.GetBytes(fileName).Take(64).ToArray() : null);
            // When the database file exists, the 72 ASCII characters of the name give 72 UTF-8
            // bytes, and Take(64) keeps the first 64 as the legacy key; a new file passes null
            // instead.
            realmConfig.ShouldDeleteIfMigrationNeeded = false;
            // Limits this realm to the listed entity types; DictionaryItem is left out because it
            // belongs to the default realm.
            realmConfig.ObjectClasses = new[] { typeof(DallaVik.Data.Entities.User),
                                                typeof(DallaVik.Data.Entities.QolQuestionnaire),
                                                typeof(DallaVik.Data.Entities.QolQuestionSection),
                                                typeof(DallaVik.Data.Entities.QolAnswerSet),
                                                typeof(DallaVik.Data.Entities.QolQuestion),
                                                typeof(DallaVik.Data.Entities.QolAnswer),
                                                typeof(DallaVik.Data.Entities.MindfulnessModule),
                                                typeof(DallaVik.Data.Entities.AudioFileMeta),
                                                typeof(DallaVik.Data.Entities.Article),
                                                typeof(DallaVik.Data.Entities.PossibleInterest),
                                                typeof(DallaVik.Data.Entities.MeasurementGroup),
                                                typeof(DallaVik.Data.Entities.Measurement),
                                                typeof(DallaVik.Data.Entities.MeasurementData),
                                                typeof(DallaVik.Data.Entities.AppointmentType),
                                                typeof(DallaVik.Data.Entities.AppointmentLocation),
                                                typeof(DallaVik.Data.Entities.Appointment),
                                                typeof(DallaVik.Data.Entities.Features),
                                                typeof(DallaVik.Data.Entities.AccountLink),
                                                typeof(DallaVik.Data.Entities.Quote),
                                                typeof(DallaVik.Data.Entities.ContentTag),
                                                typeof(DallaVik.Data.Entities.QuestionnaireAnswer)
                                              };


            return realmConfig;
        }

        /// <summary>
        /// Turns a string into a Guid that is stable across runs: MD5 always produces 16 bytes, the
        /// length the Guid byte-array constructor takes, so equal input bytes give the same Guid.
        /// </summary>
        private static Guid GetDeterministicGuid(string input)
        {
            //use MD5 hash to get a 16-byte hash of the string    
            using (MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider())
            {
                // The bytes come from Encoding.Default, so the same name produces the same Guid
                // only while that encoding stays the same.
                byte[] inputBytes = Encoding.Default.GetBytes(input);
                byte[] hashBytes = provider.ComputeHash(inputBytes);
                //generate a guid from the hash:    
                return new Guid(hashBytes);
            }
        }

        private static RealmConfiguration GetDefaultRealmConfiguration()
        {
            // No path is given, so the file does not depend on the user, and every user on the
            // device opens the same default database.
            var realmConfig = new RealmConfiguration(null);

            // No key is set, so this database is stored unencrypted.
            realmConfig.EncryptionKey = null;
            realmConfig.ShouldDeleteIfMigrationNeeded = false;
            // Holds only DictionaryItem, matching the single repository registered against this
            // configuration.
            realmConfig.ObjectClasses = new[] { typeof(DallaVik.Data.Entities.DictionaryItem) };

            return realmConfig;
        }
    }
}
