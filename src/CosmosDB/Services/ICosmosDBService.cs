/*
 * Acts as one access point that hands out a typed service per stored entity kind, so callers ask
 * this interface for the service they need and then call its async methods. The accessors take no
 * arguments, which lets consumers depend on a single injected object instead of many separate
 * container services.
 */
using Zaldetor.CosmosDB.Services.BuyerCarts;
using Zaldetor.CosmosDB.Services.BuyerOrders;
using Zaldetor.CosmosDB.Services.ContractorOffices;
using Zaldetor.CosmosDB.Services.CreditClaims;
using Zaldetor.CosmosDB.Services.CreditClaims.Communication;
using Zaldetor.CosmosDB.Services.EmailVerifications;
using Zaldetor.CosmosDB.Services.MinsUnits;
using Zaldetor.CosmosDB.Services.Notifications;
using Zaldetor.CosmosDB.Services.Projects;
using Zaldetor.CosmosDB.Services.Users;
using Zaldetor.Web.Service.Mins.Services.KYX;

namespace Zaldetor.CosmosDB.Services
{
    public interface ICosmosDBService
    {
        /// <summary>
        /// The measurement and manual measurement services both look records up by id paired with a
        /// second value, a project period id or an operator id respectively.
        /// </summary>
        ICosmosMeasurementContainerService MeasurementContainer();
        ICosmosManualMeasurementContainerService ManualMeasurementContainer();
        ICosmosDetectorContainerService DetectorContainer();
        ICosmosElementContainerService ElementContainer();
        ICosmosAreaCalculationContainerService AreaCalculationContainer();
        ICosmosFormulaContainerService FormulaContainer();
        ICosmosProjectContainerService ProjectContainer();
        ICosmosProjectOnboardingContainerService ProjectOnboardingContainer();
        ICosmosProjectDesignReviewPlanContainerService ProjectDesignReviewPlanContainer();
        ICosmosPDRPChangeHistoryContainerService PDRPChangeHistoryContainer();
        ICosmosProjectAreaContainerService ProjectAreaContainer();
        /// <summary>
        /// The instrument services listed around here (detector, area calculation, formula,
        /// neutron, density meter, GPS, calibration) take a minsUnitId on most of their calls.
        /// </summary>
        ICosmosMinsUnitContainerService MinsUnitContainer();
        ICosmosUserContainerService UserContainer();
        ICosmosBuyerInterestApplicationContainerService BuyerInterestApplicationContainer();
        ICosmosProjectOwnerInterestApplicationContainerService ProjectOwnerInterestApplicationContainer();
        ICosmosNotificationContainerService NotificationContainer();
        ICosmosSettingsContainerService SettingContainer();
        ICosmosAuditorCommunicationContainerService AuditorCommunication();
        ICosmosNeutronGeneratorContainerService NeutronGeneratorContainer();
        ICosmosCalibrationContainerService CalibrationContainer();
        ICosmosNeutronDetectorContainerService NeutronDetectorContainer();
        ICosmosDensityMeterContainerService DensityMeterContainer();
        ICosmosGPSContainerService GPSContainer();
        ICosmosBuyerCartContainerService BuyerCartContainer();
        ICosmosBuyerOrderContainerService BuyerOrderContainer();
        ICosmosCreditClaimContainerService CreditClaimContainer();
        ICosmosCarbonIntensityScoreContainerService CarbonIntensityScoreContainer();
        ICosmosProjectCounterContainerService ProjectCounterContainer();
        ICosmosContractorOfficeContainerService ContractorOfficeContainer();
        /// <summary>
        /// GetContainer and SeedContainer return IGetData and ISeedData rather than a per-entity
        /// container service type.
        /// </summary>
        IGetData GetContainer();
        ISeedData SeedContainer();
        ICosmosProjectPeriodContainerService ProjectPeriodContainer();
        ICosmosProjectPMAccessContainerService ProjectPMAccessContainer();
        ICosmosEmailVerificationContainerService EmailVerificationContainer();
        ICosmosKnowYourEverythingContainerService KnowYourEverythingContainer();
    }
}
