/*
 * Gathers the app's shared string keys (colors, icon collection, link scheme, route names, fonts,
 * style templates) in nested static classes, so callers refer to one spelling instead of repeating
 * literals. The Routing class also builds navigation targets as RouteData objects. Scalar ids and
 * keys are written into the route string as a query (for example "articleDetails?ArticleId=5").
 * Object and bool values go into the RouteData Parameters collection instead. The code keeps no
 * state of its own: every member is a constant or a static method that returns a new RouteData on
 * each call.
 */
using Bririvo.Common.Mobile.Abstractions.Routing;

namespace Bririvo.Mobile.GALDEVAN.Abstractions;

/// <summary>
/// Has no members of its own; every value sits in a nested static class and is reached through it,
/// such as AppConstants.Routing.HomeRoute.
/// </summary>
public class AppConstants
{
    /// <summary>
    /// Each color constant's value is its own name, so anything that looks these keys up must use
    /// exactly these spellings, including case.
    /// </summary>
    public static class Colors
    {
        public const string Brand = "Brand";
        public const string Danger = "Danger";
        public const string Muted = "Muted";
        public const string Success = "Success";
    }

    /// <summary>
    /// Holds one key, "ArticlesItem", whose value matches its name just like the color keys above.
    /// </summary>
    public static class IconButtonCollection
    {
        public const string ArticlesItem = "ArticlesItem";
    }

    /// <summary>
    /// Constants for links that use the app's own URL scheme.
    /// </summary>
    public static class Links
    {
        /// <summary>
        /// AccessTokenPrefix below is built from this value, so changing the scheme changes that
        /// prefix as well.
        /// </summary>
        public const string UrlScheme = "bririvo";
        public const string AccessTokenPrefix = $"{UrlScheme}://#access_token=";

        /// <summary>
        /// A plain key string, "applink"; its value has no tie to UrlScheme above.
        /// </summary>
        public const string LinkTempPreferencesKey = "applink";
    }

    /// <summary>
    /// Route names plus factory methods that turn them into RouteData. The query keys written by
    /// the factories (ArticleId, DepartmentId, SectionId and so on) are PascalCase, while the route
    /// names are camelCase. Both spellings are part of the contract with the code that reads them,
    /// so a rename here changes the resulting string.
    /// </summary>
    public static class Routing
    {
        /// <summary>
        /// Top-level routes that have no factory method in this class; callers use the bare name
        /// and pass no arguments.
        /// </summary>
        public const string AboutRoute = "about";
        public const string BulletinRoute = "bulletin";
        public const string HomeRoute = "home";
        public const string NotificationListRoute = "notificationList";
        public const string NotificationsRoute = "notifications";
        public const string OnlineRoute = "online";
        public const string OnlineQuestionsRoute = "onlineQuestions";
        public const string PaidServicesRoute = "paidServices";
        public const string ResetPasswordRoute = "resetPassword";
        public const string SpasRoute = "spas";
        public const string TelegramRoute = "telegram";
        public const string TvRoute = "tv";
        public const string VkRoute = "vk";

        /// <summary>
        /// Each article list route has a matching GetArticleListBy… factory further down that adds
        /// one id, except ArticleCategoryListRoute, which has no factory here.
        /// </summary>
        public const string ArticleDetailsRoute = "articleDetails";
        public const string ArticleListByCategoryRoute = "articleListByCategory";
        public const string ArticleListByDepartmentRoute = "articleListByDepartment";
        public const string ArticleListByDepartmentSectionRoute = "articleListByDepartmentSection";
        public const string ArticleListByDiagnosticRoute = "articleListByDiagnostic";
        public const string ArticleListByDiseaseRoute = "articleListByDisease";
        public const string ArticleListByEmployeeRoute = "articleListByEmployee";
        public const string ArticleListByOperationRoute = "articleListByOperation";
        public const string ArticleListByTherapyRoute = "articleListByTherapy";
        public const string ArticleCategoryListRoute = "articleCategoryList";

        public const string CenterDetailsRoute = "centerDetails";
        public const string CenterListRoute = "centerList";

        /// <summary>
        /// Unlike its neighbours, this value comes from nameof, so it is the PascalCase string
        /// "CheckUpAboutRoute" and not a camelCase word.
        /// </summary>
        public const string CheckUpAboutRoute = nameof(CheckUpAboutRoute);
        public const string CheckUpDetailsRoute = "checkUpDetails";
        public const string CheckUpListRoute = "checkUpList";

        public const string ContactsRoute = "contacts";
        public const string ContactsTransportRoute = "contactsTransport";

        public const string DepartmentDetailsRoute = "departmentDetails";
        public const string DepartmentDescriptionRoute = "departmentDescription";
        public const string DepartmentListRoute = "departmentList";
        public const string DepartmentListByArticleRoute = "departmentListByArticle";
        public const string DepartmentListByDiseaseRoute = "departmentListByDisease";
        /// <summary>
        /// Paired with GetDepartmentListByIds, the only route factory here that joins a whole list
        /// of ids into one query value.
        /// </summary>
        public const string DepartmentListByIdsRoute = "departmentListByIds";
        public const string DepartmentListByOpinionRoute = "departmentListByOpinion";
        public const string DepartmentListByVideoRoute = "departmentListByVideo";
        public const string DepartmentPhoneListRoute = "departmentPhoneList";
        public const string DepartmentSectionDetailsRoute = "departmentSectionDetails";
        public const string DepartmentSectionListRoute = "departmentSectionList";
        public const string DepartmentSectionPolyListRoute = "departmentSectionPolyList";

        public const string DiagnosticDetailsRoute = "diagnosticDetails";
        public const string DiagnosticListRoute = "diagnosticList";
        public const string DiagnosticListByArticleRoute = "diagnosticListByArticle";
        public const string DiagnosticListByDepartmentRoute = "diagnosticListByDepartment";
        public const string DiagnosticListByDepartmentSectionRoute = "diagnosticListByDepartmentSection";
        public const string DiagnosticListByDiseaseRoute = "diagnosticListByDisease";
        public const string DiagnosticListByEquipmentRoute = "diagnosticListByEquipment";
        public const string DiagnosticListByVideoRoute = "diagnosticListByVideo";
        /// <summary>
        /// The constant's name ends in "ListRoute", but its value is "diagnosticWithAppointment",
        /// with no "List" in it; code that matches on the string must use the value.
        /// </summary>
        public const string DiagnosticWithAppointmentListRoute = "diagnosticWithAppointment";

        public const string DiseaseDetailsRoute = "diseaseDetails";
        public const string DiseaseListRoute = "diseaseList";
        public const string DiseaseListByArticleRoute = "diseaseListByArticle";
        public const string DiseaseListByDepartmentRoute = "diseaseListByDepartment";
        public const string DiseaseListByDepartmentSectionRoute = "diseaseListByDepartmentSection";
        public const string DiseaseListByDiagnosticRoute = "diseaseListByDiagnostic";
        public const string DiseaseListByEmployeeRoute = "diseaseListByEmployee";
        public const string DiseaseListByOperationRoute = "diseaseListByOperation";
        public const string DiseaseListByTherapyRoute = "diseaseListByTherapy";
        public const string DiseaseListByVideoRoute = "diseaseListByVideo";

        public const string EmployeeDetailsRoute = "employeeDetails";
        public const string EmployeeDescriptionRoute = "employeeDescription";
        public const string EmployeeListRoute = "employeeList";
        public const string EmployeeListDoctorsRoute = "employeeListDoctors";
        public const string EmployeeListAdministrationRoute = "employeeListAdministration";
        public const string EmployeeListByDepartmentRoute = "employeeListByDepartment";
        public const string EmployeeListByDepartmentSectionRoute = "employeeListByDepartmentSection";
        public const string EmployeeListByOperationRoute = "employeeListByOperation";
        public const string EmployeeListByOpinionRoute = "employeeListByOpinion";
        public const string EmployeeListByVideoRoute = "employeeListByVideo";
        public const string EmployeeAuthorListByArticleRoute = "employeeAuthorListByArticle";
        /// <summary>
        /// Built by the factory GeEmployeetWithAppointmentListBySection, which adds a SectionId
        /// query value.
        /// </summary>
        public const string EmployeeWithAppointmentListBySectionRoute = "employeeWithAppointmentListBySection";

        public const string EquipmentDetailsRoute = "equipmentDetails";
        public const string EquipmentListRoute = "equipmentList";
        public const string EquipmentListByDepartmentRoute = "equipmentListByDepartment";
        public const string EquipmentListByDiagnosticRoute = "equipmentListByDiagnostic";
        public const string EquipmentListByOperationRoute = "equipmentListByOperation";
        public const string EquipmentListByTherapyRoute = "equipmentListByTherapy";

        /// <summary>
        /// The only route here whose factory takes a Guid instead of an int.
        /// </summary>
        public const string ImageGalleryRoute = "imageGallery";

        public const string OperationDetailsRoute = "operationDetails";
        public const string OperationListRoute = "operationList";
        public const string OperationListByArticleRoute = "operationListByArticle";
        public const string OperationListByDepartmentRoute = "operationListByDepartment";
        public const string OperationListByDepartmentSectionRoute = "operationListByDepartmentSection";
        public const string OperationListByDiseaseRoute = "operationListByDisease";
        public const string OperationListByEmployeeRoute = "operationListByEmployee";
        public const string OperationListByEquipmentRoute = "operationListByEquipment";
        public const string OperationListByVideoRoute = "operationListByVideo";

        public const string OpinionDetailsRoute = "opinionDetails";
        public const string OpinionListRoute = "opinionList";
        public const string OpinionListByDepartmentRoute = "opinionListByDepartment";
        public const string OpinionListByDiagnosticRoute = "opinionListByDiagnostic";
        public const string OpinionListByDiseaseRoute = "opinionListByDisease";
        public const string OpinionListByEmployeeRoute = "opinionListByEmployee";
        public const string OpinionListByOperationRoute = "opinionListByOperation";
        public const string OpinionListByTherapyRoute = "opinionListByTherapy";

        /// <summary>
        /// Of the patient routes, only PatientDataDetails, PatientPayDeposit and
        /// PatientPrescriptionDetails have factories in this class. Those factories pass objects
        /// through Parameters and do not use a query string.
        /// </summary>
        public const string PatientRoute = "patient";
        public const string PatientAcquiringListRoute = "patientAcquiringList";
        public const string PatientAppointmentListRoute = "patientAppointmentList";
        public const string PatientConsultationListRoute = "patientConsultationList";
        public const string PatientDataDetailsRoute = "patientDataDetails";
        public const string PatientEndoscopyListRoute = "patientEndoscopyList";
        public const string PatientEpicriseListRoute = "patientEpicriseList";
        public const string PatientFunctionalListRoute = "patientFunctionalList";
        public const string PatientHistologyListRoute = "patientHistologyList";
        public const string PatientIosSecurityWarningRoute = "patientIosSecurityWarning";
        public const string PatientLaboratoryListRoute = "patientLaboratoryList";
        public const string PatientManipulationListRoute = "patientManipulationList";
        public const string PatientPayDepositRoute = "patientPayDeposit";
        public const string PatientPaymentListRoute = "patientPaymentList";
        public const string PatientPrescriptionDetailsRoute = "patientPrescriptionDetails";
        public const string PatientPrescriptionListRoute = "patientPrescriptionList";
        public const string PatientQrRoute = "patientQr";
        public const string PatientRayListRoute = "patientRayList";

        /// <summary>
        /// Pass routes with no factory here; callers navigate with the bare names.
        /// </summary>
        public const string PassCarRoute = "passCar";
        public const string PassCarOrderRoute = "passCarOrder";

        /// <summary>
        /// Both of these are built by factories that use the Parameters collection: pay takes a
        /// token and a page object, poly takes a bool.
        /// </summary>
        public const string PayRoute = "pay";
        public const string PolyRoute = "poly";

        /// <summary>
        /// PriceListRoute has no factory; each "By" variant below has one that adds a single id.
        /// </summary>
        public const string PriceListRoute = "priceList";
        public const string PriceListByDepartmentRoute = "priceListByDepartment";
        public const string PriceListByDepartmentSectionRoute = "priceListByDepartmentSection";
        public const string PriceListByDiagnosticRoute = "priceListByDiagnostic";
        public const string PriceListByEmployeeRoute = "priceListByEmployee";
        public const string PriceListByOperationRoute = "priceListByOperation";
        public const string PriceListByTherapyRoute = "priceListByTherapy";

        public const string TherapyDetailsRoute = "therapyDetails";
        public const string TherapyListRoute = "therapyList";
        public const string TherapyListByArticleRoute = "therapyListByArticle";
        public const string TherapyListByDepartmentRoute = "therapyListByDepartment";
        public const string TherapyListByDepartmentSectionRoute = "therapyListByDepartmentSection";
        public const string TherapyListByDiseaseRoute = "therapyListByDisease";
        public const string TherapyListByEquipmentRoute = "therapyListByEquipment";
        public const string TherapyListByVideoRoute = "therapyListByVideo";
        /// <summary>
        /// Grouped with the therapy routes but built by GetTourByKey, which adds a string Key and
        /// not an int id.
        /// </summary>
        public const string TourRoute = "tour";

        public const string VideoDetailsRoute = "videoDetails";
        public const string VideoListByCategoryRoute = "videoListByCategory";
        public const string VideoListByDepartmentRoute = "videoListByDepartment";
        public const string VideoListByDiagnosticRoute = "videoListByDiagnostic";
        public const string VideoListByEmployeeRoute = "videoListByEmployee";
        public const string VideoListByOperationRoute = "videoListByOperation";
        public const string VideoListByTherapyRoute = "videoListByTherapy";
        public const string VideoCategoryListRoute = "videoCategoryList";

        /// <summary>
        /// Every one-id factory follows this shape: route name, "?", a PascalCase key, "=", then
        /// the int formatted by the interpolation. For example, GetArticleDetails(42) gives
        /// "articleDetails?ArticleId=42". A new RouteData is returned on each call.
        /// </summary>
        public static RouteData GetArticleDetails(int articleId)
            => new($"{ArticleDetailsRoute}?ArticleId={articleId}");
        
        public static RouteData GetArticleListByCategory(int categoryId)
            => new($"{ArticleListByCategoryRoute}?CategoryId={categoryId}");

        public static RouteData GetArticleListByDepartment(int departmentId)
            => new($"{ArticleListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetArticleListByDepartmentSection(int sectionId)
            => new($"{ArticleListByDepartmentSectionRoute}?SectionId={sectionId}");
        
        public static RouteData GetArticleListByDiagnostic(int diagnosticId)
            => new($"{ArticleListByDiagnosticRoute}?DiagnosticId={diagnosticId}");

        public static RouteData GetArticleListByDisease(int diseaseId)
            => new($"{ArticleListByDiseaseRoute}?DiseaseId={diseaseId}");

        public static RouteData GetArticleListByEmployee(int employeeId)
            => new($"{ArticleListByEmployeeRoute}?EmployeeId={employeeId}");

        public static RouteData GetArticleListByOperation(int operationId)
            => new($"{ArticleListByOperationRoute}?OperationId={operationId}");

        public static RouteData GetArticleListByTherapy(int therapyId)
            => new($"{ArticleListByTherapyRoute}?TherapyId={therapyId}");

        /// <summary>
        /// The string key is interpolated as it stands, so GetCenterDetails("main") gives
        /// "centerDetails?CenterKey=main", and a null key gives "centerDetails?CenterKey=".
        /// </summary>
        public static RouteData GetCenterDetails(string centerKey)
            => new($"{CenterDetailsRoute}?CenterKey={centerKey}");

        /// <summary>
        /// Same single-id pattern: GetCheckUpDetails(7) gives "checkUpDetails?CheckUpId=7".
        /// </summary>
        public static RouteData GetCheckUpDetails(int checkUpId)
            => new($"{CheckUpDetailsRoute}?CheckUpId={checkUpId}");

        public static RouteData GetDepartmentDetails(int departmentId)
            => new($"{DepartmentDetailsRoute}?DepartmentId={departmentId}");

        public static RouteData GetDepartmentDescription(int departmentId)
            => new($"{DepartmentDescriptionRoute}?DepartmentId={departmentId}");

        public static RouteData GetDepartmentListByArticle(int articleId)
            => new($"{DepartmentListByArticleRoute}?ArticleId={articleId}");

        public static RouteData GetDepartmentListByDisease(int diseaseId)
            => new($"{DepartmentListByDiseaseRoute}?DiseaseId={diseaseId}");

        /// <summary>
        /// string.Join writes the ids comma-separated, and a null pageTitle interpolates as an
        /// empty string. For example, ids {3, 7} with title "Cardio" give
        /// "departmentListByIds?DepartmentIds=3,7&amp;PageTitle=Cardio". An empty id sequence with
        /// no title gives "departmentListByIds?DepartmentIds=&amp;PageTitle=". The PageTitle key is
        /// always present, even when it is empty.
        /// </summary>
        public static RouteData GetDepartmentListByIds(IEnumerable<int> departmentIds, string? pageTitle = null)
            => new($"{DepartmentListByIdsRoute}?DepartmentIds={string.Join(',', departmentIds)}&PageTitle={pageTitle}");

        public static RouteData GetDepartmentListByOpinion(int opinionId)
            => new($"{DepartmentListByOpinionRoute}?OpinionId={opinionId}");

        public static RouteData GetDepartmentListByVideo(int videoId)
            => new($"{DepartmentListByVideoRoute}?VideoId={videoId}");

        public static RouteData GetDepartmentPhoneList(int departmentId)
            => new($"{DepartmentPhoneListRoute}?DepartmentId={departmentId}");

        public static RouteData GetDepartmentSectionDetails(int sectionId)
            => new($"{DepartmentSectionDetailsRoute}?SectionId={sectionId}");

        public static RouteData GetDepartmentSectionList(int departmentId)
            => new($"{DepartmentSectionListRoute}?DepartmentId={departmentId}");

        /// <summary>
        /// The diagnostic factories from here on use DiagnosticId for details and the id of the
        /// filtering entity for lists; for example, GetDiagnosticListByDisease(9) gives
        /// "diagnosticListByDisease?DiseaseId=9".
        /// </summary>
        public static RouteData GetDiagnosticDetails(int diagnosticId)
            => new($"{DiagnosticDetailsRoute}?DiagnosticId={diagnosticId}");

        public static RouteData GetDiagnosticListByArticle(int articleId)
            => new($"{DiagnosticListByArticleRoute}?ArticleId={articleId}");

        public static RouteData GetDiagnosticListByDepartment(int departmentId)
            => new($"{DiagnosticListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetDiagnosticListByDepartmentSection(int sectionId)
            => new($"{DiagnosticListByDepartmentSectionRoute}?SectionId={sectionId}");

        public static RouteData GetDiagnosticListByDisease(int diseaseId)
            => new($"{DiagnosticListByDiseaseRoute}?DiseaseId={diseaseId}");

        public static RouteData GetDiagnosticListByEquipment(int equipmentId)
            => new($"{DiagnosticListByEquipmentRoute}?EquipmentId={equipmentId}");

        public static RouteData GetDiagnosticListByVideo(int videoId)
            => new($"{DiagnosticListByVideoRoute}?VideoId={videoId}");

        /// <summary>
        /// As with the other groups, the query key names the filter entity and not the listed one:
        /// GetDiseaseListByVideo(4) gives "diseaseListByVideo?VideoId=4".
        /// </summary>
        public static RouteData GetDiseaseDetails(int diseaseId)
            => new($"{DiseaseDetailsRoute}?DiseaseId={diseaseId}");

        public static RouteData GetDiseaseListByArticle(int articleId)
            => new($"{DiseaseListByArticleRoute}?ArticleId={articleId}");

        public static RouteData GetDiseaseListByDepartment(int departmentId)
            => new($"{DiseaseListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetDiseaseListByDepartmentSection(int sectionId)
            => new($"{DiseaseListByDepartmentSectionRoute}?SectionId={sectionId}");

        public static RouteData GetDiseaseListByDiagnostic(int diagnosticId)
            => new($"{DiseaseListByDiagnosticRoute}?DiagnosticId={diagnosticId}");

        public static RouteData GetDiseaseListByEmployee(int employeeId)
            => new($"{DiseaseListByEmployeeRoute}?EmployeeId={employeeId}");

        public static RouteData GetDiseaseListByOperation(int operationId)
            => new($"{DiseaseListByOperationRoute}?OperationId={operationId}");

        public static RouteData GetDiseaseListByTherapy(int therapyId)
            => new($"{DiseaseListByTherapyRoute}?TherapyId={therapyId}");

        public static RouteData GetDiseaseListByVideo(int videoId)
            => new($"{DiseaseListByVideoRoute}?VideoId={videoId}");

        /// <summary>
        /// Details and description routes for an employee both take EmployeeId, so the same id can
        /// open either page.
        /// </summary>
        public static RouteData GetEmployeeDetails(int employeeId)
            => new($"{EmployeeDetailsRoute}?EmployeeId={employeeId}");

        public static RouteData GetEmployeeDescription(int employeeId)
            => new($"{EmployeeDescriptionRoute}?EmployeeId={employeeId}");

        public static RouteData GetEmployeeListByDepartment(int departmentId)
            => new($"{EmployeeListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetEmployeeListByDepartmentSection(int sectionId)
            => new($"{EmployeeListByDepartmentSectionRoute}?SectionId={sectionId}");

        public static RouteData GetEmployeeListByOperation(int operationId)
            => new($"{EmployeeListByOperationRoute}?OperationId={operationId}");

        public static RouteData GetEmployeeListByOpinion(int opinionId)
            => new($"{EmployeeListByOpinionRoute}?OpinionId={opinionId}");

        public static RouteData GetEmployeeListByVideo(int videoId)
            => new($"{EmployeeListByVideoRoute}?VideoId={videoId}");

        public static RouteData GetEmployeeAuthorListByArticle(int articleId)
            => new($"{EmployeeAuthorListByArticleRoute}?ArticleId={articleId}");

        /// <summary>
        /// Builds the employee-with-appointment route, keyed by SectionId; for example, section 12
        /// gives "employeeWithAppointmentListBySection?SectionId=12".
        /// </summary>
        public static RouteData GeEmployeetWithAppointmentListBySection(int sectionId)
            => new($"{EmployeeWithAppointmentListBySectionRoute}?SectionId={sectionId}");

        /// <summary>
        /// The equipment factories follow the same single-id pattern, keyed by the filtering
        /// entity.
        /// </summary>
        public static RouteData GetEquipmentDetails(int equipmentId)
            => new($"{EquipmentDetailsRoute}?EquipmentId={equipmentId}");

        public static RouteData GetEquipmentListByDepartment(int departmentId)
            => new($"{EquipmentListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetEquipmentListByDiagnostic(int diagnosticId)
            => new($"{EquipmentListByDiagnosticRoute}?DiagnosticId={diagnosticId}");

        public static RouteData GetEquipmentListByOperation(int operationId)
            => new($"{EquipmentListByOperationRoute}?OperationId={operationId}");

        public static RouteData GetEquipmentListByTherapy(int therapyId)
            => new($"{EquipmentListByTherapyRoute}?TherapyId={therapyId}");

        /// <summary>
        /// A Guid in an interpolated string uses its default format: 32 hex digits split by hyphens
        /// into groups of 8-4-4-4-12. That text becomes the GalleryId value.
        /// </summary>
        public static RouteData GetImageGallery(Guid galleryId)
            => new($"{ImageGalleryRoute}?GalleryId={galleryId}");

        /// <summary>
        /// The operation factories follow the single-id pattern; for example,
        /// GetOperationListByEquipment(2) gives "operationListByEquipment?EquipmentId=2".
        /// </summary>
        public static RouteData GetOperationDetails(int operationId)
            => new($"{OperationDetailsRoute}?OperationId={operationId}");

        public static RouteData GetOperationListByArticle(int articleId)
            => new($"{OperationListByArticleRoute}?ArticleId={articleId}");

        public static RouteData GetOperationListByDepartment(int departmentId)
            => new($"{OperationListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetOperationListByDepartmentSection(int sectionId)
            => new($"{OperationListByDepartmentSectionRoute}?SectionId={sectionId}");

        public static RouteData GetOperationListByDisease(int diseaseId)
            => new($"{OperationListByDiseaseRoute}?DiseaseId={diseaseId}");

        public static RouteData GetOperationListByEmployee(int employeeId)
            => new($"{OperationListByEmployeeRoute}?EmployeeId={employeeId}");

        public static RouteData GetOperationListByEquipment(int equipmentId)
            => new($"{OperationListByEquipmentRoute}?EquipmentId={equipmentId}");

        public static RouteData GetOperationListByVideo(int videoId)
            => new($"{OperationListByVideoRoute}?VideoId={videoId}");

        /// <summary>
        /// The opinion factories follow the single-id pattern with the filter entity's key.
        /// </summary>
        public static RouteData GetOpinionDetails(int opinionId)
            => new($"{OpinionDetailsRoute}?OpinionId={opinionId}");

        public static RouteData GetOpinionListByDepartment(int departmentId)
            => new($"{OpinionListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetOpinionListByDiagnostic(int diagnosticId)
            => new($"{OpinionListByDiagnosticRoute}?DiagnosticId={diagnosticId}");

        public static RouteData GetOpinionListByDisease(int diseaseId)
            => new($"{OpinionListByDiseaseRoute}?DiseaseId={diseaseId}");

        public static RouteData GetOpinionListByEmployee(int employeeId)
            => new($"{OpinionListByEmployeeRoute}?EmployeeId={employeeId}");

        public static RouteData GetOpinionListByOperation(int operationId)
            => new($"{OpinionListByOperationRoute}?OperationId={operationId}");

        public static RouteData GetOpinionListByTherapy(int therapyId)
            => new($"{OpinionListByTherapyRoute}?TherapyId={therapyId}");

        /// <summary>
        /// Passes objects by reference through Parameters, not by text, so the objects need no
        /// string form. The route string stays "patientDataDetails" with no query part.
        /// </summary>
        public static RouteData GetPatientDataDetails(object listItem, object? dataCategory)
        {
            var routeData = new RouteData(PatientDataDetailsRoute);
            // nameof gives the key "listItem", so renaming this parameter also renames the key the
            // receiver must look up.
            routeData.Parameters.Add(nameof(listItem), listItem);
            // The "dataCategory" key is added only when a value is given, so the receiver sees the
            // key either missing or non-null, and never holding null.
            if (dataCategory != null)
            {
                routeData.Parameters.Add(nameof(dataCategory), dataCategory);
            }

            return routeData;
        }

        /// <summary>
        /// The object initializer adds to the Parameters collection that the new RouteData already
        /// holds; it does not replace it. The one key is "refreshDataPage".
        /// </summary>
        public static RouteData GetPatientPayDeposit(object refreshDataPage)
            => new(PatientPayDepositRoute)
            {
                Parameters =
                {
                    { nameof(refreshDataPage), refreshDataPage }
                }
            };

        /// <summary>
        /// Like GetPatientDataDetails, but it always adds exactly one key, "listItem", and has no
        /// optional category.
        /// </summary>
        public static RouteData GetPatientPrescriptionDetails(object listItem)
            => new(PatientPrescriptionDetailsRoute)
            {
                Parameters =
                {
                    { nameof(listItem), listItem }
                }
            };


        /// <summary>
        /// The overload without a token passes null, so the resulting route holds only
        /// "refreshDataPage".
        /// </summary>
        public static RouteData GetPay(object refreshDataPage)
            => GetPayRoute(null, refreshDataPage);

        /// <summary>
        /// The overload with a token adds "payToken" as well. A null passed here at run time is
        /// also dropped by GetPayRoute.
        /// </summary>
        public static RouteData GetPay(string payToken, object refreshDataPage)
            => GetPayRoute(payToken, refreshDataPage);

        /// <summary>
        /// Shared body for both GetPay overloads, so the key names and the order in which they are
        /// added stay the same for both.
        /// </summary>
        private static RouteData GetPayRoute(string? payToken, object refreshDataPage)
        {
            var routeData = new RouteData(PayRoute);
            // The token key appears only when a token exists, so readers of the route must treat
            // "payToken" as optional.
            if (payToken != null)
            {
                routeData.Parameters.Add(nameof(payToken), payToken);
            }

            // Always added, after the token, whichever overload was called.
            routeData.Parameters.Add(nameof(refreshDataPage), refreshDataPage);

            return routeData;
        }

        /// <summary>
        /// The bool is boxed into Parameters under the key "refresh" instead of being written into
        /// the route string, so the route stays "poly".
        /// </summary>
        public static RouteData GetPoly(bool refresh)
            => new(PolyRoute)
            {
                Parameters =
                {
                    { nameof(refresh), refresh }
                }
            };

        /// <summary>
        /// The price-list factories follow the single-id pattern; for example,
        /// GetPriceListByTherapy(6) gives "priceListByTherapy?TherapyId=6".
        /// </summary>
        public static RouteData GetPriceListByDepartment(int departmentId)
            => new($"{PriceListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetPriceListByDepartmentSection(int sectionId)
            => new($"{PriceListByDepartmentSectionRoute}?SectionId={sectionId}");

        public static RouteData GetPriceListByDiagnostic(int diagnosticId)
            => new($"{PriceListByDiagnosticRoute}?DiagnosticId={diagnosticId}");

        public static RouteData GetPriceListByEmployee(int employeeId)
            => new($"{PriceListByEmployeeRoute}?EmployeeId={employeeId}");

        public static RouteData GetPriceListByOperation(int operationId)
            => new($"{PriceListByOperationRoute}?OperationId={operationId}");

        public static RouteData GetPriceListByTherapy(int therapyId)
            => new($"{PriceListByTherapyRoute}?TherapyId={therapyId}");

        /// <summary>
        /// The therapy factories follow the same single-id pattern.
        /// </summary>
        public static RouteData GetTherapyDetails(int therapyId)
            => new($"{TherapyDetailsRoute}?TherapyId={therapyId}");

        public static RouteData GetTherapyListByArticle(int articleId)
            => new($"{TherapyListByArticleRoute}?ArticleId={articleId}");

        public static RouteData GetTherapyListByDepartment(int departmentId)
            => new($"{TherapyListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetTherapyListByDepartmentSection(int sectionId)
            => new($"{TherapyListByDepartmentSectionRoute}?SectionId={sectionId}");

        public static RouteData GetTherapyListByDisease(int diseaseId)
            => new($"{TherapyListByDiseaseRoute}?DiseaseId={diseaseId}");

        public static RouteData GetTherapyListByEquipment(int equipmentId)
            => new($"{TherapyListByEquipmentRoute}?EquipmentId={equipmentId}");

        public static RouteData GetTherapyListByVideo(int videoId)
            => new($"{TherapyListByVideoRoute}?VideoId={videoId}");

        /// <summary>
        /// The string key is inserted as it stands: GetTourByKey("lobby") gives "tour?Key=lobby".
        /// </summary>
        public static RouteData GetTourByKey(string key)
            => new($"{TourRoute}?Key={key}");

        /// <summary>
        /// The video factories close the list; GetVideoListByCategory uses CategoryId, the same
        /// query key that GetArticleListByCategory uses.
        /// </summary>
        public static RouteData GetVideoDetails(int videoId)
            => new($"{VideoDetailsRoute}?VideoId={videoId}");

        public static RouteData GetVideoListByCategory(int categoryId)
            => new($"{VideoListByCategoryRoute}?CategoryId={categoryId}");

        public static RouteData GetVideoListByDepartment(int departmentId)
            => new($"{VideoListByDepartmentRoute}?DepartmentId={departmentId}");

        public static RouteData GetVideoListByDiagnostic(int diagnosticId)
            => new($"{VideoListByDiagnosticRoute}?DiagnosticId={diagnosticId}");

        public static RouteData GetVideoListByEmployee(int employeeId)
            => new($"{VideoListByEmployeeRoute}?EmployeeId={employeeId}");

        public static RouteData GetVideoListByOperation(int operationId)
            => new($"{VideoListByOperationRoute}?OperationId={operationId}");

        public static RouteData GetVideoListByTherapy(int therapyId)
            => new($"{VideoListByTherapyRoute}?TherapyId={therapyId}");
    }

    /// <summary>
    /// Font alias strings. The two Font Awesome aliases are short literals, while the Fira Sans
    /// values come from nameof and so equal their constant names.
    /// </summary>
    public static class Fonts
    {
        /// <summary>
        /// "Fab" and "Fas" are the alias strings themselves, so any font registration or lookup
        /// that uses them must match these exact spellings.
        /// </summary>
        public const string FontAwesomeBrand = "Fab";
        public const string FontAwesomeSolid = "Fas";

        /// <summary>
        /// nameof makes the value "FiraSansCondensed", so renaming the constant also renames the
        /// string.
        /// </summary>
        public const string FiraSansCondensed = nameof(FiraSansCondensed);
        public const string FiraSansCondensedBold = nameof(FiraSansCondensedBold);
    }

    /// <summary>
    /// Each value is an interpolation of nameof, which still counts as a const string, so it equals
    /// the constant's own name, for example "AppDetailsPageControlTemplate".
    /// </summary>
    public static class Styles
    {
        public const string AppDetailsPageControlTemplate = $"{nameof(AppDetailsPageControlTemplate)}";
        public const string AppDetailsWebPageControlTemplate = $"{nameof(AppDetailsWebPageControlTemplate)}";
        public const string AppListPageControlTemplate = $"{nameof(AppListPageControlTemplate)}";
        public const string AppPageBaseControlTemplate = $"{nameof(AppPageBaseControlTemplate)}";
        public const string TitleViewControlTemplate = $"{nameof(TitleViewControlTemplate)}";
    }
}
