/*
 * Creates one Cosmos DB client from a database name and endpoint and exposes a fixed set of
 * per-container service objects built on it. InitializeCosmosClientInstance is the only way to get
 * an instance, because the constructor is private: it validates its two inputs, builds the client,
 * and passes it with the database name to the constructor. The constructor hands that same client
 * and name to every service object, and each accessor returns the stored instance. All callers of
 * one CosmosDBService therefore share one client and one set of service objects for its lifetime,
 * and the services hold no references to one another.
 */
using Azure.Core;
using Azure.Identity;
using Zaldetor.CosmosDB.Services.BuyerCarts;
using Zaldetor.CosmosDB.Services.BuyerOrders;
using Zaldetor.CosmosDB.Services.ContractorOffices;
using Zaldetor.CosmosDB.Services.CreditClaims.Communication;
using Zaldetor.CosmosDB.Services.EmailVerifications;
using Zaldetor.CosmosDB.Services.MinsUnits;
using Zaldetor.CosmosDB.Services.Notifications;
using Zaldetor.CosmosDB.Services.Projects;
using Zaldetor.CosmosDB.Services.Users;
using Zaldetor.Web.Service.Mins.Services.KYX;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services
{
    /// <summary>
    /// Acts only as a holder: no query or write is issued here, and all database work happens
    /// inside the service objects its accessors return.
    /// </summary>
    public class CosmosDBService: ICosmosDBService
    {
        /// <summary>
        /// Private, so every instance comes through InitializeCosmosClientInstance, which has
        /// already rejected a null or empty database name. Each service receives only the shared
        /// client and name, never another service, so the order of these assignments carries no
        /// dependency. Adding a container means adding a field, an assignment here and an accessor.
        /// </summary>
        private CosmosDBService(CosmosClient dbClient, string databaseName) {
            this.userContainer = new CosmosUserContainerService(dbClient, databaseName);
            this.minsUnitContainer = new CosmosMinsUnitContainerService(dbClient, databaseName);
            this.projectContainer = new CosmosProjectContainerService(dbClient, databaseName);
            this.projectOnboardingContainer = new CosmosProjectOnboardingContainerService(dbClient, databaseName);
            this.projectDesignReviewPlanContainer = new CosmosProjectDesignReviewPlanContainerService(dbClient, databaseName);
            this.pdrpChangeHistoryContainer = new CosmosPDRPChangeHistoryContainerService(dbClient, databaseName);
            this.projectAreaContainer = new CosmosProjectAreaContainerService(dbClient, databaseName);
            this.elementContainer = new CosmosElementContainerService(dbClient, databaseName);
            this.detectorContainer = new CosmosDetectorContainerService(dbClient, databaseName);
            this.formulaContainer = new CosmosFormulaContainerService(dbClient, databaseName);
            this.areaCalculationContainer = new CosmosAreaCalculationContainerService(dbClient, databaseName);
            this.measurementContainer = new CosmosMeasurementContainerService(dbClient, databaseName);
            this.manualMeasurementContainer = new CosmosManualMeasurementContainerService(dbClient, databaseName);
            this.buyerInterestApplicationContainer = new CosmosBuyerInterestApplicationContainerService(dbClient, databaseName);
            this.projectOwnerInterestApplicationContainer = new CosmosProjectOwnerInterestApplicationContainerService(dbClient, databaseName);
            // CosmosNotificationContainerService only calls dbClient.GetContainer, which builds a
            // local reference without a network call. A missing Notification container therefore
            // shows up on the first query against it, not while this constructor runs.
            this.notificationContainer = new CosmosNotificationContainerService(dbClient, databaseName);
            this.auditorCommunication = new CosmosAuditorCommunicationContainerService(dbClient, databaseName);
            this.settingContainer = new CosmosSettingsContainerService(dbClient, databaseName);
            this.neutronGeneratorContainer = new CosmosNeutronGeneratorContainerService(dbClient, databaseName);
            this.neutronDetectorContainer = new CosmosNeutronDetectorContainerService(dbClient, databaseName);
            this.calibrationContainer = new CosmosCalibrationContainerService(dbClient, databaseName);
            this.densityMeterContainer = new CosmosDensityMeterContainerService(dbClient, databaseName);
            this.gpsContainer = new CosmosGPSContainerService(dbClient, databaseName);
            this.creditClaimContainer = new CosmosCreditClaimContainerService(dbClient, databaseName);
            this.carbonIntensityScoreContainer = new CosmosCarbonIntensityScoreContainerService(dbClient, databaseName);
            this.projectCounterContainer = new CosmosProjectCounterContainerService(dbClient, databaseName);
            this.contractorOfficeContainer = new CosmosContractorOfficeContainerService(dbClient, databaseName);
            this.buyerCartContainer = new CosmosBuyerCartContainerService(dbClient, databaseName);
            this.buyerOrderContainer = new CosmosBuyerOrderContainerService(dbClient, databaseName);
            // GetData and SeedData are built from the same client and name as the container
            // services and are reached through GetContainer and SeedContainer.
            this.getData = new GetData(dbClient, databaseName);
            this.seedData = new SeedData(dbClient, databaseName);
            this.projectPeriod = new CosmosProjectPeriodContainerService(dbClient, databaseName);
            this.projectPMAccess = new CosmosProjectPMAccessContainerService(dbClient, databaseName);
            this.emailVerification = new CosmosEmailVerificationContainerService(dbClient, databaseName);
            this.knowYourEverything = new CosmosKnowYourEverythingContainerService(dbClient, databaseName);
        }

        /// <summary>
        /// Throws ArgumentException when either value is null or empty. A whitespace-only value
        /// passes this check and is not caught here.
        /// </summary>
        internal static ICosmosDBService InitializeCosmosClientInstance(string dbName, string dbEndpoint) {
            if (String.IsNullOrEmpty(dbName) || String.IsNullOrEmpty(dbEndpoint)) {
                throw new System.ArgumentException("InitializeCosmosClientInstance: Invalid CosmosDB secrets");
            }
            // DefaultAzureCredential obtains a token from the Azure Identity credential chain
            // (environment variables, managed identity, developer sign-in and so on) instead of
            // using an account key, so the running identity must be granted access to the account.
            // Gateway mode sends every request over HTTPS through the account's gateway endpoint
            // rather than opening direct connections to replicas. Each call creates a new
            // long-lived client; the DI extension calls this once, at registration.
            var cosmosClientInstance = new CosmosClient(dbEndpoint, new DefaultAzureCredential(), new CosmosClientOptions { ConnectionMode = ConnectionMode.Gateway });
            return new CosmosDBService(cosmosClientInstance, dbName);
        }
        //db related container
        private readonly ICosmosUserContainerService userContainer;
        /// <summary>
        /// Every field is readonly and assigned only in the constructor, so an accessor can never
        /// return null or a different object later.
        /// </summary>
        private readonly ICosmosMinsUnitContainerService minsUnitContainer;
        private readonly ICosmosProjectContainerService projectContainer;
        private readonly ICosmosProjectOnboardingContainerService projectOnboardingContainer;
        private readonly ICosmosProjectDesignReviewPlanContainerService projectDesignReviewPlanContainer;
        private readonly ICosmosPDRPChangeHistoryContainerService pdrpChangeHistoryContainer;
        private readonly ICosmosProjectAreaContainerService projectAreaContainer;
        private readonly ICosmosElementContainerService elementContainer;
        private readonly ICosmosDetectorContainerService detectorContainer;
        private readonly ICosmosFormulaContainerService formulaContainer;
        private readonly ICosmosAreaCalculationContainerService areaCalculationContainer;
        private readonly ICosmosMeasurementContainerService measurementContainer;
        private readonly ICosmosManualMeasurementContainerService manualMeasurementContainer;
        private readonly ICosmosBuyerInterestApplicationContainerService buyerInterestApplicationContainer;
        private readonly ICosmosProjectOwnerInterestApplicationContainerService projectOwnerInterestApplicationContainer;
        private readonly ICosmosNotificationContainerService notificationContainer;
        private readonly ICosmosAuditorCommunicationContainerService auditorCommunication;
        private readonly ICosmosSettingsContainerService settingContainer;
        private readonly ICosmosNeutronGeneratorContainerService neutronGeneratorContainer;
        private readonly ICosmosNeutronDetectorContainerService neutronDetectorContainer;
        private readonly ICosmosCalibrationContainerService calibrationContainer;
        private readonly ICosmosDensityMeterContainerService densityMeterContainer;
        private readonly ICosmosGPSContainerService gpsContainer;
        private readonly ICosmosCreditClaimContainerService creditClaimContainer;
        private readonly ICosmosCarbonIntensityScoreContainerService carbonIntensityScoreContainer;
        private readonly ICosmosProjectCounterContainerService projectCounterContainer;
        private readonly ICosmosContractorOfficeContainerService contractorOfficeContainer;
        private readonly ICosmosBuyerCartContainerService buyerCartContainer;
        private readonly ICosmosBuyerOrderContainerService buyerOrderContainer;
        private readonly IGetData getData;
        private readonly ISeedData seedData;
        private readonly ICosmosProjectPeriodContainerService projectPeriod;
        private readonly ICosmosProjectPMAccessContainerService projectPMAccess;
        private readonly ICosmosEmailVerificationContainerService emailVerification;
        private readonly ICosmosKnowYourEverythingContainerService knowYourEverything;

        /// <summary>
        /// Each accessor returns the object created in the constructor, never a new one. Repeated
        /// calls and different callers get the same service, so any state a service keeps is shared
        /// by all users of this CosmosDBService.
        /// </summary>
        public ICosmosUserContainerService UserContainer() => this.userContainer;
        
        public ICosmosMinsUnitContainerService MinsUnitContainer() => this.minsUnitContainer;

        public ICosmosProjectContainerService ProjectContainer() => this.projectContainer;
        
        public ICosmosElementContainerService ElementContainer() => this.elementContainer;
        
        public ICosmosDetectorContainerService DetectorContainer() => this.detectorContainer;
        
        public ICosmosFormulaContainerService FormulaContainer() => this.formulaContainer;
        
        public ICosmosAreaCalculationContainerService AreaCalculationContainer() => this.areaCalculationContainer;
        
        public ICosmosMeasurementContainerService MeasurementContainer() => this.measurementContainer;
        
        public ICosmosManualMeasurementContainerService ManualMeasurementContainer() => this.manualMeasurementContainer;
        
        public ICosmosBuyerInterestApplicationContainerService BuyerInterestApplicationContainer() => this.buyerInterestApplicationContainer;
        
        public ICosmosProjectOwnerInterestApplicationContainerService ProjectOwnerInterestApplicationContainer() => this.projectOwnerInterestApplicationContainer;
        
        public ICosmosProjectOnboardingContainerService ProjectOnboardingContainer() => this.projectOnboardingContainer;
        
        public ICosmosProjectDesignReviewPlanContainerService ProjectDesignReviewPlanContainer() => this.projectDesignReviewPlanContainer;
        
        public ICosmosPDRPChangeHistoryContainerService PDRPChangeHistoryContainer() => this.pdrpChangeHistoryContainer;
        
        public ICosmosBuyerCartContainerService BuyerCartContainer() => this.buyerCartContainer;
        
        public ICosmosBuyerOrderContainerService BuyerOrderContainer() => this.buyerOrderContainer;
        
        public ICosmosNotificationContainerService NotificationContainer() => this.notificationContainer;
        
        /// <summary>
        /// Like the other accessors, this returns the stored instance even though its name lacks
        /// the Container suffix.
        /// </summary>
        public ICosmosAuditorCommunicationContainerService AuditorCommunication() => this.auditorCommunication;
        
        public ICosmosSettingsContainerService SettingContainer() => this.settingContainer;

        public ICosmosProjectAreaContainerService ProjectAreaContainer() => this.projectAreaContainer;
        
        public ICosmosNeutronGeneratorContainerService NeutronGeneratorContainer() => this.neutronGeneratorContainer;
        
        public ICosmosNeutronDetectorContainerService NeutronDetectorContainer() => this.neutronDetectorContainer;
        
        public ICosmosCalibrationContainerService CalibrationContainer() => this.calibrationContainer;
        
        public ICosmosDensityMeterContainerService DensityMeterContainer() => this.densityMeterContainer;        
        
        public ICosmosGPSContainerService GPSContainer() => this.gpsContainer;
        
        public ICosmosCreditClaimContainerService CreditClaimContainer() => this.creditClaimContainer;
        
        public ICosmosCarbonIntensityScoreContainerService CarbonIntensityScoreContainer() => this.carbonIntensityScoreContainer;
        
        public ICosmosProjectCounterContainerService ProjectCounterContainer() => this.projectCounterContainer;

        public ICosmosContractorOfficeContainerService ContractorOfficeContainer() => this.contractorOfficeContainer;

        /// <summary>
        /// Unlike the other accessors, GetContainer and SeedContainer follow neither the field name
        /// nor the Container pattern: GetContainer returns getData and SeedContainer returns
        /// seedData.
        /// </summary>
        public IGetData GetContainer() => this.getData;
        
        public ISeedData SeedContainer() => this.seedData;
        
        public ICosmosProjectPeriodContainerService ProjectPeriodContainer() => this.projectPeriod;
        
        public ICosmosProjectPMAccessContainerService ProjectPMAccessContainer() => this.projectPMAccess;
        
        public ICosmosEmailVerificationContainerService EmailVerificationContainer() => this.emailVerification;
        
        public ICosmosKnowYourEverythingContainerService KnowYourEverythingContainer() => this.knowYourEverything;
    }
}
