/*
 * Holds fixed identifiers in nested static classes: one integer category value and many Guid keys
 * split into Contents and Settings groups. The Guids have the type that parameters such as
 * IContents.GetContentDetails take, and nothing here reads or validates them. Each Guid is parsed
 * from its string literal when its nested class is first initialized, so its value is read from
 * this assembly at runtime rather than copied into callers.
 */
namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

/// <summary>
/// Acts only as a container with no instance members, so every value is reached through a nested
/// class, for example DataConstants.Settings.Contacts_Vk.
/// </summary>
public class DataConstants
{
	public static class ArticleCategories
	{
		/// <summary>
		/// News is a const int, so its value 5 is copied into each calling assembly at compile
		/// time, and changing it here affects callers only once they are recompiled.
		/// </summary>
		public const int News = 5;
	}

	/// <summary>
	/// Every key in Contents has a name ending in Text. The keys are static readonly rather than
	/// const because Guid cannot be a const.
	/// </summary>
	public static class Contents
	{
		/// <summary>
		/// Guid.Parse runs in the static initializer. A malformed literal would throw on first
		/// access to any member of Contents, surfacing as a TypeInitializationException at runtime
		/// rather than at build time.
		/// </summary>
		public static readonly Guid CheckUps_MainText = Guid.Parse("d439628f-5038-4bee-80ac-b5493108891d");

		/// <summary>
		/// The four Notifications_ keys share a prefix and differ only by suffix (Main, Email,
		/// Push, Telegram). This Area_Name naming is the only grouping inside each nested class.
		/// </summary>
		public static readonly Guid Notifications_MainText = Guid.Parse("29d07ec5-0019-40ae-9185-c4e6935e0dd9");

		public static readonly Guid Notifications_EmailText = Guid.Parse("0f68199e-5dda-40b7-bb5d-063e9bc61013");

		public static readonly Guid Notifications_PushText = Guid.Parse("63b007c0-8a87-421d-8c66-4e6d886b3e54");

		public static readonly Guid Notifications_TelegramText = Guid.Parse("b524d78d-08f1-4e0a-8fd4-718cdf84eae3");

		public static readonly Guid Telegram_MainText = Guid.Parse("24f23d1b-ecd9-41cd-ba2c-a6b5ce877fff");

		public static readonly Guid Vk_MainText = Guid.Parse("580aaa7f-622a-45ca-8109-9bf800a0c3c9");
	}

	/// <summary>
	/// Settings uses the same Area_Name pattern, with areas such as Auth, Agreements, Appointments,
	/// Contacts, Documents, Passes and Patients. The same static-initializer rule applies, so one
	/// bad literal makes every Settings key unreachable.
	/// </summary>
	public static class Settings
	{
		public static readonly Guid Auth_JwtParamName = Guid.Parse("7f33880b-a111-46b1-a3bc-1d7e81b405e1");

		public static readonly Guid AuthEsia_MobileEnabled = Guid.Parse("03c91c07-9e35-4243-b679-db65be7f694f");

		public static readonly Guid AuthQr_DesktopEnabled = Guid.Parse("9771ba72-d769-4f22-bc39-f98f52b55348");

		public static readonly Guid AuthQr_MobileEnabled = Guid.Parse("e5c7b5ad-ca2a-4f2f-b1f7-4cde34328f54");

		public static readonly Guid AuthQr_DesktopInstructionText = Guid.Parse("b4abce09-384f-4c57-ac39-933f84e750f4");

		public static readonly Guid AuthQr_MobileInstructionText = Guid.Parse("dc9c037c-ce0c-4992-9a43-0e2d53d9203e");

		/// <summary>
		/// Each Agreements_ key is followed by a key with the same name plus Unchecked, giving
		/// seven pairs (Appointment, CarPass, Dms, HospitalPrepay, NoCovid, OnlineQuestions,
		/// PersonalData). The pairs are linked by name only, and nothing in this class ties the two
		/// values together.
		/// </summary>
		public static readonly Guid Agreements_Appointment = Guid.Parse("2731180f-b7ff-4b24-ae5d-b759e9818e5c");

		public static readonly Guid Agreements_AppointmentUnchecked = Guid.Parse("185b2055-9751-401e-aa79-5ed1b6b6b831");

		public static readonly Guid Agreements_CarPass = Guid.Parse("02c99578-5e33-4c59-851f-f3b2bbfddc20");

		public static readonly Guid Agreements_CarPassUnchecked = Guid.Parse("7d7704b0-4de1-4e64-84df-f39059a05722");

		public static readonly Guid Agreements_Dms = Guid.Parse("176b92d7-d7ee-43bf-8f8c-4e99291c673d");

		public static readonly Guid Agreements_DmsUnchecked = Guid.Parse("61f8c933-97f0-47d1-ad24-d0c2e5fbb05f");

		public static readonly Guid Agreements_HospitalPrepay = Guid.Parse("10a0e93f-6eee-4299-9535-3d574d48fc5c");

		public static readonly Guid Agreements_HospitalPrepayUnchecked = Guid.Parse("38bfdb74-c17a-44cc-affc-ea6630b4682c");

		public static readonly Guid Agreements_NoCovid = Guid.Parse("bb4bb35c-ec18-4561-a1c3-31138f6e3b4c");

		public static readonly Guid Agreements_NoCovidUnchecked = Guid.Parse("0ffbe214-ba3a-4884-9d13-bf968fb7e570");

		public static readonly Guid Agreements_OnlineQuestions = Guid.Parse("028813a7-be95-494a-8dfe-de14d07c8b35");

		public static readonly Guid Agreements_OnlineQuestionsUnchecked = Guid.Parse("b03cffd2-9164-45da-99a3-96b63437250f");

		public static readonly Guid Agreements_PersonalData = Guid.Parse("74acde57-0b4b-4df1-899d-78bf03169b9f");

		public static readonly Guid Agreements_PersonalDataUnchecked = Guid.Parse("8e4110aa-d718-468d-92d3-ab717bca29a6");

		public static readonly Guid Appointments_CovidAgreementEnabled = Guid.Parse("c3d4be8d-eb19-415a-90ec-17c1a651dc03");

		public static readonly Guid Appointments_NoEmployeeSchedulesText = Guid.Parse("7edd3642-f61d-4c16-8440-5c17267b1e13");

		public static readonly Guid Appointments_NoDiagnosticSchedulesText = Guid.Parse("3f29e348-0e33-486f-843b-6adfe0aba210");

		public static readonly Guid Appointments_NoSelectedItemsText = Guid.Parse("3210a5a8-b917-47f4-8d7b-43962bf41d9f");

		public static readonly Guid Appointments_NoSelectedSchedulesText = Guid.Parse("fd74b80c-5848-4b4a-9c7a-8f8b287a9722");

		public static readonly Guid Appointments_Services = Guid.Parse("9a55003c-9b4e-473c-9ba0-1586f4963405");

		public static readonly Guid Contacts_AmbulancePhones = Guid.Parse("81bedf0c-936c-4795-ac42-b9c71ceb8a89");

		public static readonly Guid Contacts_CallCenterPhones = Guid.Parse("99981b1e-23b6-4438-af22-cc0ea09fdfb9");

		public static readonly Guid Contacts_ContractPhones = Guid.Parse("a5142c9a-7261-40fc-9f3b-1579b18a2722");

		public static readonly Guid Contacts_PersonnelPhones = Guid.Parse("0fca0c29-27a7-43a5-bf22-26d37934f516");

		public static readonly Guid Contacts_ReceivingPhones = Guid.Parse("a00b2143-a90e-41c9-bb61-dfe0295babfb");

		public static readonly Guid Contacts_Telegram = Guid.Parse("d197acac-01c1-40c6-9a07-aaa4fda5e3b0");

		public static readonly Guid Contacts_Vk = Guid.Parse("adfc1a7d-cc6e-4809-ad76-04562da573c9");

		/// <summary>
		/// Despite the Count and Id suffixes, these fields are Guid keys, not counts or department
		/// ids. IDepartments takes int ids, so these values cannot be passed to it directly.
		/// </summary>
		public static readonly Guid Content_NewArticleCount = Guid.Parse("25cc650f-ec00-47a4-9daa-25b26713ecda");

		public static readonly Guid Content_NewVideoCount = Guid.Parse("814373a7-fc40-49f7-a78d-bcf67e665971");

		public static readonly Guid Departments_AdministrationId = Guid.Parse("3133a2c4-8819-42be-a93e-650515257366");

		public static readonly Guid Departments_PolyId = Guid.Parse("57e052be-8788-4f4b-8bd2-0f9dfc7311bd");

		/// <summary>
		/// The Documents_ names end in Url, but each field is a Guid, not a Uri, so it cannot be
		/// used where a Uri is expected.
		/// </summary>
		public static readonly Guid Documents_AppointmentMemoUrl = Guid.Parse("e65f434b-e170-406f-9693-2f1643f68846");

		public static readonly Guid Documents_CarPassRulesUrl = Guid.Parse("abc8ee25-c839-4459-beeb-f06ca9c2488e");

		public static readonly Guid Documents_HospitalPrepayAgreementUrl = Guid.Parse("8400c4f9-5252-4f18-a2a6-180afd1ef79a");

		public static readonly Guid Documents_OnlineQuestionsRulesUrl = Guid.Parse("77cbaf84-84f1-4066-aa82-76d879c6d988");

		public static readonly Guid Documents_PaidServicesContractUrl = Guid.Parse("cacb324d-0503-4973-b7cb-ffadecc30984");

		public static readonly Guid Documents_PersonalDataPolicyUrl = Guid.Parse("c7609e0e-aad3-4827-8b1f-276bfa36254d");

		public static readonly Guid Documents_PersonalDataFormUrl = Guid.Parse("ef13bb12-addb-4693-8c2a-29675f19ac6f");

		public static readonly Guid Passes_CarPassPriceCode = Guid.Parse("0f7a3921-9187-4e53-a2ec-25a2f89bfc3b");

		public static readonly Guid Passes_CarPassMaxDaysForward = Guid.Parse("2fef0952-630f-4655-ab85-3f455021636e");

		public static readonly Guid Passes_CarPassMaxDaysForwardText = Guid.Parse("f25cdcdb-c15d-4511-8257-d8325798c4b3");

		public static readonly Guid Passes_CarPassNotAuthorizedText = Guid.Parse("5aa43338-b8f4-48e7-81ed-e75489c4ebba");

		public static readonly Guid Passes_CarPassWelcomeText = Guid.Parse("2f26efe3-d933-42ac-ba51-6502554c737b");

		/// <summary>
		/// The Patients_ keys end in Message, except IosSecurityWarningEnabled, which has the
		/// Enabled suffix also used by AuthEsia_MobileEnabled and the AuthQr_ Enabled keys.
		/// </summary>
		public static readonly Guid Patients_NotPatientMessage = Guid.Parse("5bfce241-9342-4d7c-8da5-c791d8e9164d");

		public static readonly Guid Patients_ContractWarningMessage = Guid.Parse("3d366ec0-0f71-4b6c-a089-18ba91dddd41");

		public static readonly Guid Patients_CompleteMessage = Guid.Parse("1eb8784f-d2d0-4cd3-8888-eaf57a22bf9f");

		public static readonly Guid Patients_DefectMessage = Guid.Parse("338e8c4c-5291-4548-a961-729b638bcf1e");

		public static readonly Guid Patients_IosSecurityWarningEnabled = Guid.Parse("b3ef86cd-225b-4b01-b656-baee7a9027c8");

		public static readonly Guid Patients_LaboratoryWarningMessage = Guid.Parse("7e62d7d7-e8a8-46a2-9cb5-c5a4d6f8eaee");

		public static readonly Guid Patients_NoPassMessage = Guid.Parse("d979cc99-b914-4b6a-b883-a88a6990f3b1");

		public static readonly Guid Patients_NotVerifiedPassMessage = Guid.Parse("759bb3d6-4149-4172-a13b-3c794585905d");

		public static readonly Guid Patients_PendingMessage = Guid.Parse("0c68a18c-2d11-45f1-a569-43ff62aa5e03");

		public static readonly Guid Patients_QrInstructionMessage = Guid.Parse("3278bad0-0bb2-426e-a662-9dbc145e23c1");

		public static readonly Guid Patients_SkipRegistrationMessage = Guid.Parse("8f833184-a79b-488f-bc44-bd4e22608e48");
	}
}
