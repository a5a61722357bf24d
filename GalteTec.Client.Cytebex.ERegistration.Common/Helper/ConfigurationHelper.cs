/*
 * Exposes the application's settings as static read-only properties drawn from three sources: the
 * appSettings section of the configuration file, HTML email templates under the configuration
 * folder, and the executing assembly's version. The static constructor calls LoadConfiguration,
 * which reads flags, counts, identifiers and numeric limits once into private fields. The other
 * string settings and every template are read lazily on first get and then kept in their fields.
 * Template getters build their file paths from AppSettingConfigurationFolderPath, and the two
 * disclaimer getters also need CurrentSystemConfiguration to be set before they return text.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

using GalteTec.Client.Cytebex.ERegistration.Common.Entity;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
	/// <summary>
	/// Class for handling application configuration
	/// </summary>
	public static class ConfigurationHelper
	{
		/// <summary>
		/// Composite format string for an OLE DB connection to a spreadsheet, where {0} takes the
		/// workbook path. HDR=YES makes the first row supply column names. IMEX=1 asks the provider
		/// to read mixed-type columns as text instead of guessing a type and returning nulls for
		/// cells that do not fit it.
		/// </summary>
		public static string ExcelConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"Excel 8.0;IMEX=1;HDR=YES;\"";
		/// <summary>
		/// Composite format string for reading delimited text through the same provider. {0} takes
		/// the data source, which for the text driver is a folder, and each file in it is queried
		/// as a table. HDR=YES takes column names from the first line, and FMT=Delimited(,) splits
		/// fields on commas.
		/// </summary>
		public static string CsvConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"text;HDR=YES;FMT=Delimited(,)';\"";

		/// <summary>
		/// The AppSettingSiteVersion getter overwrites this field before each return, so callers
		/// get the assembly version rather than this literal.
		/// </summary>
		private static string appSettingSiteVersion = "1.2.2.2";

		/// <summary>
		/// The fields down to appSettingIsDevUAT fall into two groups. Fields for flags, counts,
		/// identifiers, ids and numeric limits are written only by LoadConfiguration. The rest are
		/// written by their own getters on first read.
		/// </summary>
		private static string appSettingPcaUrl;
		private static string appSettingPcaAccount;
		private static string appSettingPcaLicense;
		private static bool appSettingEnableEmailSending;
		private static bool appSettingUseSSL;
		private static string appSettingSessionTimeoutWarningMsg;
		private static string appSettingNoOfSessionExtensionPrompts;
		private static string appSettingNoOfDaysBetweenVerificationPrompts;
		private static string appSettingNoOfDaysSignaturePasswordExpiry;
		private static string appSettingNoOfMaxTimesSignaturePasswordAttempt;
		private static string appSettingNoOfMaxInternetAccessAttempts;
		private static string appSettingExternalAccessIPAddress;
		private static string appSettingEnableSMSTextCodeEmailSending;
		private static string appSettingFreeGoPumpProductId;
		private static string appsettingPerformanceCheckIndicatorQuery1;
		private static string appsettingPerformanceCheckIndicatorQuery2;
		private static string appsettingPerformanceCheckIndicatorQuery3;
		private static string appsettingFifeHealthBoardONSTrustId;
		private static string appsettingFifeHealthBoardHEFTrustId;
		private static string appsettingDeliveryOptionIdForAgreedDeliveryDate;
		private static string appsettingDeliveryOptionIdFor2to3WorkingDays;
		private static string appsettingDeliveryOptionIdFor4to7WorkingDays;
		private static bool appSettingIsCachingEnabled;
		private static bool appSettingValidateNHSNumber;
		private static bool appSettingEnableERegistrationPrintToPDF;
		/// <summary>
		/// These fields are read on demand by their getters, not by LoadConfiguration. Each stays
		/// null or empty until its key holds a non-empty value, and that value is then kept for
		/// later reads.
		/// </summary>
		private static string appSettingEmailFrom;
		private static string appSettingEmailFromFriendlyName;
		private static string appSettingFeedbackEmail;
		private static string appSettingTemporaryFolderLocation;
		/// <summary>
		/// Template bodies are loaded from files under the configuration folder, not from
		/// appSettings, and LoadConfiguration never writes them.
		/// </summary>
		private static string appSettingPatientRegistrationSubmissionEmailBody;
		private static string appSettingUserRegistrationEmailBody;
		private static string appSettingUserLoginVerificationCode;
		private static string appSettingUserPasswordChangeEmailBody;
		private static string appSettingUserPasswordReminderEmailBody;
		private static string appSettingUserPasswordResetEmailBody;
		private static string appSettingNewUserRegistrationEmailBody;
		private static string appSettingPreRegisteredPatientNotificationHCPEmailBody;
		private static string appSettingNurseFormUploadNotificationHCPEmailBody;
		private static string appSettingNurseFormUploadNotificationNurseManagerEmailBody;
		private static string appSettingNurseFormUploadNotificationANAEmailBody;
		private static string appSettingOutOfOfficeActivityNotificationEmailBody;
		private static string appSettingActivityStatusChangeEmailBody;
		private static string appSettingPatientTransferHcpNotificationEmailBody;
		/// <summary>
		/// Both disclaimer fields hold text that has already been formatted with the footer values
		/// of CurrentSystemConfiguration, not the raw template.
		/// </summary>
		private static string appSettingDisclaimerEmailBodyInternal;
		private static string appSettingDisclaimerEmailBodyExternal;
		private static string appSettingConfigurationFolderPath;
		private static string appSettingNurseFormRepositoryFolderPath;
		private static string appSettingeRegNurseFormsFolderPath;
		private static string appSettingSiteUrlInternal;
		private static string appSettingSiteUrlExternal;
		private static string appSettingCityLinkDeliveryTrackerUrlHolder;
		private static string appsettingnursebankpath;
		/// <summary>
		/// The two refresh intervals and the two upload limits get their fallback values from
		/// LoadConfiguration rather than from initializers, because the static constructor always
		/// runs it before any getter can be reached.
		/// </summary>
		private static int appSettingCachePatientRefreshInterval;
		private static int appSettingCacheUserRefreshInterval;
		private static int appSettingNurseFormMaximumUploadFileSize;
		private static int appSettingANASignatureImageMaximumUploadFileSize;
		/// <summary>
		/// These initializers run before the static constructor body. LoadConfiguration then sets
		/// both limits again, either from config or to the same 50.
		/// </summary>
		private static int appSettingFavouritesLimitForTrust = 50;
		private static int appSettingFavouritesLimitForHcp = 50;

		/// <summary>
		/// Credentials and endpoint for an SMS service, read on first use like the other on-demand
		/// settings.
		/// </summary>
		private static string smsserviceusername;
		private static string smsservicepassword;
		private static string smsserviceurl;

		/// <summary>
		/// A second, separate set of SMS settings with its own URL, id, code and sender keys, each
		/// read independently on first use.
		/// </summary>
		private static string appSettingH2HSMSServiceURL;
		private static string appSettingH2HSMSServiceId;
		private static string appSettingH2HSMSServiceCode;
		private static string appSettingH2HSMSServiceSender;
		private static string appSettingCaptchaStringCombination;

		/// <summary>
		/// Like the SMS fields, these two are filled by their own getters on first use and never by
		/// LoadConfiguration.
		/// </summary>
		private static string appSettingNewUserRegistrationEmail;
		private static string appSettingIsDevUAT;
		public static string AppSettingSiteVersion
		{
			get
			{
				appSettingSiteVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
				return appSettingSiteVersion;
			}
		}

		/// <summary>
		/// The three values behind this group come from dotted keys ending in .Url, .Account and
		/// .License. LoadConfiguration reads them once, and each is null when its key is absent.
		/// </summary>
		public static string AppSettingPcaUrl
		{
			get { return appSettingPcaUrl; }
		}

		public static string AppSettingPcaAccount
		{
			get { return appSettingPcaAccount; }
		}

		public static string AppSettingPcaLicense
		{
			get { return appSettingPcaLicense; }
		}

		public static bool AppSettingEnableEmailSending
		{
			get { return appSettingEnableEmailSending; }
		}

		public static bool AppSettingUseSSL
		{
			get { return appSettingUseSSL; }
		}

		/// <summary>
		/// Returned exactly as written in config, or null if the key is missing.
		/// </summary>
		public static string AppSettingSessionTimeoutWarningMsg
		{
			get { return appSettingSessionTimeoutWarningMsg; }
		}

		/// <summary>
		/// These counts are kept as strings, so callers must parse them and handle null when a key
		/// is absent. Nothing here checks that the values are numeric.
		/// </summary>
		public static string AppSettingNoOfSessionExtensionPrompts
		{
			get { return appSettingNoOfSessionExtensionPrompts; }
		}

		public static string AppSettingNoOfDaysBetweenVerificationPrompts
		{
			get { return appSettingNoOfDaysBetweenVerificationPrompts; }
		}

		/// <summary>
		/// Filled from the key NoOfMaxDaysSignaturePasswordExpiry, whose name differs from this
		/// property's. A config entry spelled after the property name is not read.
		/// </summary>
		public static string AppSettingNoOfDaysSignaturePasswordExpiry
		{
			get { return appSettingNoOfDaysSignaturePasswordExpiry; }
		}

		public static string AppSettingNoOfMaxTimesSignaturePasswordAttempt
		{
			get { return appSettingNoOfMaxTimesSignaturePasswordAttempt; }
		}

		public static string AppSettingNoOfMaxInternetAccessAttempts
		{
			get { return appSettingNoOfMaxInternetAccessAttempts; }
		}

		public static string AppSettingExternalAccessIPAddress
		{
			get { return appSettingExternalAccessIPAddress; }
		}

		/// <summary>
		/// Returns the raw string, not a bool. The exact "1" test that LoadConfiguration applies to
		/// the other Enable flags is not applied here.
		/// </summary>
		public static string AppSettingEnableSMSTextCodeEmailSending
		{
			get { return appSettingEnableSMSTextCodeEmailSending; }
		}

		/// <summary>
		/// Filled from the key FreeGoPumpProductID, which ends in a capital ID.
		/// </summary>
		public static string AppSettingFreeGoPumpProductId
		{
			get { return appSettingFreeGoPumpProductId; }
		}

		/// <summary>
		/// Filled from keys named PerformanceCheckIndicatorForQuery1 to
		/// PerformanceCheckIndicatorForQuery3, which have an extra "For" compared with the property
		/// names.
		/// </summary>
		public static string AppsettingPerformanceCheckIndicatorQuery1
		{
			get { return appsettingPerformanceCheckIndicatorQuery1; }
		}

		public static string AppsettingPerformanceCheckIndicatorQuery2
		{
			get { return appsettingPerformanceCheckIndicatorQuery2; }
		}

		public static string AppsettingPerformanceCheckIndicatorQuery3
		{
			get { return appsettingPerformanceCheckIndicatorQuery3; }
		}

		/// <summary>
		/// Both trust ids and the three delivery option ids below are plain strings copied from
		/// config by LoadConfiguration. Any conversion to a numeric id is left to callers.
		/// </summary>
		public static string AppsettingFifeHealthBoardONSTrustId
		{
			get { return appsettingFifeHealthBoardONSTrustId; }
		}

		public static string AppsettingFifeHealthBoardHEFTrustId
		{
			get { return appsettingFifeHealthBoardHEFTrustId; }
		}

		public static string AppsettingDeliveryOptionIdForAgreedDeliveryDate
		{
			get { return appsettingDeliveryOptionIdForAgreedDeliveryDate; }
		}

		public static string AppsettingDeliveryOptionIdFor2to3WorkingDays
		{
			get { return appsettingDeliveryOptionIdFor2to3WorkingDays; }
		}

		public static string AppsettingDeliveryOptionIdFor4to7WorkingDays
		{
			get { return appsettingDeliveryOptionIdFor4to7WorkingDays; }
		}


		/// <summary>
		/// The bool properties in this group are true only when their key holds exactly "1", as
		/// parsed in LoadConfiguration, and false when the key is absent.
		/// </summary>
		public static bool AppSettingIsCachingEnabled
		{
			get { return appSettingIsCachingEnabled; }
		}

		public static bool AppSettingValidateNHSNumber
		{
			get { return appSettingValidateNHSNumber; }
		}

		public static bool AppSettingEnableERegistrationPrintToPDF
		{
			get { return appSettingEnableERegistrationPrintToPDF; }
		}

		/// <summary>
		/// This is the on-demand pattern. The key is fetched on the first call and again whenever
		/// the cached value is still null or empty. A missing key returns null every time. An empty
		/// value is re-read on each call, because the empty check treats it as not loaded. Once a
		/// non-empty value is stored, this getter does not read the key again.
		/// </summary>
		public static string AppSettingEmailFrom
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingEmailFrom))
				{
					if (ConfigurationManager.AppSettings["EmailFrom"] != null)
					{
						appSettingEmailFrom = ConfigurationManager.AppSettings["EmailFrom"].ToString();
					}
				}
				return appSettingEmailFrom;
			}
		}

		public static string AppSettingEmailFromFriendlyName
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingEmailFromFriendlyName))
				{
					if (ConfigurationManager.AppSettings["EmailFromFriendlyName"] != null)
					{
						appSettingEmailFromFriendlyName = ConfigurationManager.AppSettings["EmailFromFriendlyName"].ToString();
					}
				}
				return appSettingEmailFromFriendlyName;
			}
		}

		public static string AppSettingFeedbackEmail
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingFeedbackEmail))
				{
					if (ConfigurationManager.AppSettings["FeedbackEmail"] != null)
					{
						appSettingFeedbackEmail = ConfigurationManager.AppSettings["FeedbackEmail"].ToString();
					}
				}
				return appSettingFeedbackEmail;
			}
		}

		/// <summary>
		/// Follows the same on-demand pattern as AppSettingEmailFrom. The stored string is used as
		/// given, with no check that the folder exists.
		/// </summary>
		public static string AppSettingTemporaryFolderLocation
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingTemporaryFolderLocation))
				{
					if (ConfigurationManager.AppSettings["TemporaryFolderLocation"] != null)
					{
						appSettingTemporaryFolderLocation = ConfigurationManager.AppSettings["TemporaryFolderLocation"].ToString();
					}
				}
				return appSettingTemporaryFolderLocation;
			}
		}

		public static string AppSettingPatientRegistrationSubmissionEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingPatientRegistrationSubmissionEmailBody))
				{
					// Template paths are built by plain string concatenation, so
					// ConfigurationFolderPath must end with a path separator. For example, "C:\Config\"
					// gives "C:\Config\TemplateEmail/PatientRegistrationSubmission.htm", while
					// "C:\Config" would give "C:\ConfigTemplateEmail/...". If the file is missing,
					// the property returns null and checks again on the next call. Once the file
					// is read, its text is cached for the life of the domain, and edits to the
					// file are not picked up.
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/PatientRegistrationSubmission.htm"))
					{
						appSettingPatientRegistrationSubmissionEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/PatientRegistrationSubmission.htm");
					}
				}
				return appSettingPatientRegistrationSubmissionEmailBody;
			}
		}

		/// <summary>
		/// Follows the template pattern described for the registration submission body, using
		/// UserRegistration.htm as the file.
		/// </summary>
		public static string AppSettingUserRegistrationEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingUserRegistrationEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/UserRegistration.htm"))
					{
						appSettingUserRegistrationEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/UserRegistration.htm");
					}
				}
				return appSettingUserRegistrationEmailBody;
			}
		}

		/// <summary>
		/// Holds the text of the UserLoginVerificationCode.htm template, which is loaded and cached
		/// like the other email bodies.
		/// </summary>
		public static string AppSettingUserLoginVerificationCode
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingUserLoginVerificationCode))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/UserLoginVerificationCode.htm"))
					{
						appSettingUserLoginVerificationCode = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/UserLoginVerificationCode.htm");
					}
				}
				return appSettingUserLoginVerificationCode;
			}
		}

		public static string AppSettingUserPasswordChangeEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingUserPasswordChangeEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/UserPasswordChange.htm"))
					{
						appSettingUserPasswordChangeEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/UserPasswordChange.htm");
					}
				}
				return appSettingUserPasswordChangeEmailBody;
			}
		}

		public static string AppSettingUserPasswordReminderEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingUserPasswordReminderEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/UserPasswordReminder.htm"))
					{
						appSettingUserPasswordReminderEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/UserPasswordReminder.htm");
					}
				}
				return appSettingUserPasswordReminderEmailBody;
			}
		}

		public static string AppSettingUserPasswordResetEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingUserPasswordResetEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/UserPasswordReset.htm"))
					{
						appSettingUserPasswordResetEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/UserPasswordReset.htm");
					}
				}
				return appSettingUserPasswordResetEmailBody;
			}
		}

		/// <summary>
		/// Loads NewUserRegistrationSubmissionEmail.htm, whose file name does not match the
		/// property name. If the file is renamed without changing this string, the lookup fails and
		/// the property returns null.
		/// </summary>
		public static string AppSettingNewUserRegistrationEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingNewUserRegistrationEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/NewUserRegistrationSubmissionEmail.htm"))
					{
						appSettingNewUserRegistrationEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/NewUserRegistrationSubmissionEmail.htm");
					}
				}
				return appSettingNewUserRegistrationEmailBody;
			}
		}

		public static string AppSettingPreRegisteredPatientNotificationHCPEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingPreRegisteredPatientNotificationHCPEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/PreRegisteredPatientNotificationHCP.htm"))
					{
						appSettingPreRegisteredPatientNotificationHCPEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/PreRegisteredPatientNotificationHCP.htm");
					}
				}
				return appSettingPreRegisteredPatientNotificationHCPEmailBody;
			}
		}

		public static string AppSettingNurseFormUploadNotificationHCPEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingNurseFormUploadNotificationHCPEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/NurseFormUploadNotificationHCP.htm"))
					{
						appSettingNurseFormUploadNotificationHCPEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/NurseFormUploadNotificationHCP.htm");
					}
				}
				return appSettingNurseFormUploadNotificationHCPEmailBody;
			}
		}

		public static string AppSettingNurseFormUploadNotificationNurseManagerEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingNurseFormUploadNotificationNurseManagerEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/NurseFormUploadNotificationNurseManager.htm"))
					{
						appSettingNurseFormUploadNotificationNurseManagerEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/NurseFormUploadNotificationNurseManager.htm");
					}
				}
				return appSettingNurseFormUploadNotificationNurseManagerEmailBody;
			}
		}

		public static string AppSettingNurseFormUploadNotificationANAEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingNurseFormUploadNotificationANAEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/NurseFormUploadNotificationANA.htm"))
					{
						appSettingNurseFormUploadNotificationANAEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/NurseFormUploadNotificationANA.htm");
					}
				}
				return appSettingNurseFormUploadNotificationANAEmailBody;
			}
		}

		/// <summary>
		/// Reads the file OofHActivityNotificationHCP.htm. A missing file yields null, and the next
		/// call checks the disk again.
		/// </summary>
		public static string AppSettingOutOfOfficeActivityNotificationEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingOutOfOfficeActivityNotificationEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/OofHActivityNotificationHCP.htm"))
					{
						appSettingOutOfOfficeActivityNotificationEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/OofHActivityNotificationHCP.htm");
					}
				}
				return appSettingOutOfOfficeActivityNotificationEmailBody;
			}
		}

		public static string AppSettingActivityStatusChangeEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingActivityStatusChangeEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/ActivityStatusChangeNotificationHCP.htm"))
					{
						appSettingActivityStatusChangeEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/ActivityStatusChangeNotificationHCP.htm");
					}
				}
				return appSettingActivityStatusChangeEmailBody;
			}
		}

		public static string AppSettingPatientTransferHcpNotificationEmailBody
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingPatientTransferHcpNotificationEmailBody))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/PatientTransferHcpNotification.htm"))
					{
						appSettingPatientTransferHcpNotificationEmailBody = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/PatientTransferHcpNotification.htm");
					}
				}
				return appSettingPatientTransferHcpNotificationEmailBody;
			}
		}

		/// <summary>
		/// Must be assigned before either disclaimer getter is read. While it is null, those
		/// getters return null without caching and retry on the next call. After a disclaimer has
		/// been cached, assigning a different configuration does not change the cached text.
		/// </summary>
		public static SystemConfiguration CurrentSystemConfiguration { get; set; }

		public static string AppSettingDisclaimerEmailBodyInternal
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingDisclaimerEmailBodyInternal))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/Disclaimer.htm") && CurrentSystemConfiguration != null)
					{
						appSettingDisclaimerEmailBodyInternal = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/Disclaimer.htm");
						// Disclaimer.htm must use placeholders {0} to {7} in this order: name, job
						// title, department, address, office number, mobile number, email address,
						// legal notice. For example, the footer name "Support Desk" and the title
						// "Coordinator" turn "{0}, {1}" into "Support Desk, Coordinator". A
						// literal brace, as in inline CSS, must be doubled as {{ or }}. A
						// placeholder above {7} makes string.Format throw FormatException, which
						// escapes the getter.
						appSettingDisclaimerEmailBodyInternal = string.Format(appSettingDisclaimerEmailBodyInternal,
							CurrentSystemConfiguration.EmailFooterName,
							CurrentSystemConfiguration.EmailFooterJobTitle,
							CurrentSystemConfiguration.EmailFooterDepartment,
							CurrentSystemConfiguration.EmailFooterAddress,
							CurrentSystemConfiguration.EmailFooterOfficeNumber,
							CurrentSystemConfiguration.EmailFooterMobileNumber,
							CurrentSystemConfiguration.EmailFooterEmailAddress,
							CurrentSystemConfiguration.EmailFooterLegalNotice);
					}
				}
				return appSettingDisclaimerEmailBodyInternal;
			}
		}

		/// <summary>
		/// Builds its text the same way as the internal disclaimer, from the same file and the same
		/// eight footer values. It caches the result in a separate field, so each disclaimer is
		/// formatted once, on its own first successful read.
		/// </summary>
		public static string AppSettingDisclaimerEmailBodyExternal
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingDisclaimerEmailBodyExternal))
				{
					if (File.Exists(AppSettingConfigurationFolderPath + @"TemplateEmail/Disclaimer.htm") && CurrentSystemConfiguration != null)
					{
						appSettingDisclaimerEmailBodyExternal = File.ReadAllText(AppSettingConfigurationFolderPath + @"TemplateEmail/Disclaimer.htm");
						appSettingDisclaimerEmailBodyExternal = string.Format(appSettingDisclaimerEmailBodyExternal,
							CurrentSystemConfiguration.EmailFooterName,
							CurrentSystemConfiguration.EmailFooterJobTitle,
							CurrentSystemConfiguration.EmailFooterDepartment,
							CurrentSystemConfiguration.EmailFooterAddress,
							CurrentSystemConfiguration.EmailFooterOfficeNumber,
							CurrentSystemConfiguration.EmailFooterMobileNumber,
							CurrentSystemConfiguration.EmailFooterEmailAddress,
							CurrentSystemConfiguration.EmailFooterLegalNotice);
					}
				}
				return appSettingDisclaimerEmailBodyExternal;
			}
		}

		/// <summary>
		/// Every template property depends on this path. Its value must include a trailing
		/// path separator, as described for the email templates.
		/// </summary>
		public static string AppSettingConfigurationFolderPath
		{
			// Read on first use from the ConfigurationFolderPath key. When the key is absent the
			// value is null, and null concatenated with a string gives just the suffix. For
			// example, a template path becomes "TemplateEmail/UserRegistration.htm", resolved
			// against the process's current directory.
			get
			{
				if (string.IsNullOrEmpty(appSettingConfigurationFolderPath))
				{
					if (ConfigurationManager.AppSettings["ConfigurationFolderPath"] != null)
					{
						appSettingConfigurationFolderPath = ConfigurationManager.AppSettings["ConfigurationFolderPath"].ToString();
					}
				}
				return appSettingConfigurationFolderPath;
			}
		}

		/// <summary>
		/// The folder paths in this group are returned as written in config, with no separator
		/// added and no check that the folder exists.
		/// </summary>
		public static string AppSettingNurseFormRepositoryFolderPath
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingNurseFormRepositoryFolderPath))
				{
					if (ConfigurationManager.AppSettings["NurseFormRepositoryFolderPath"] != null)
					{
						appSettingNurseFormRepositoryFolderPath = ConfigurationManager.AppSettings["NurseFormRepositoryFolderPath"].ToString();
					}
				}
				return appSettingNurseFormRepositoryFolderPath;
			}
		}

		public static string AppSettingeRegNurseFormsFolderPath
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingeRegNurseFormsFolderPath))
				{
					if (ConfigurationManager.AppSettings["eRegNurseFormsFolderPath"] != null)
					{
						appSettingeRegNurseFormsFolderPath = ConfigurationManager.AppSettings["eRegNurseFormsFolderPath"].ToString();
					}
				}
				return appSettingeRegNurseFormsFolderPath;
			}
		}

		/// <summary>
		/// The internal and external site URLs use separate keys, and each is read and cached on
		/// its own first non-empty read.
		/// </summary>
		public static string AppSettingSiteUrlInternal
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingSiteUrlInternal))
				{
					if (ConfigurationManager.AppSettings["SiteUrlInternal"] != null)
					{
						appSettingSiteUrlInternal = ConfigurationManager.AppSettings["SiteUrlInternal"].ToString();
					}
				}
				return appSettingSiteUrlInternal;
			}
		}

		public static string AppSettingSiteUrlExternal
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingSiteUrlExternal))
				{
					if (ConfigurationManager.AppSettings["SiteUrlExternal"] != null)
					{
						appSettingSiteUrlExternal = ConfigurationManager.AppSettings["SiteUrlExternal"].ToString();
					}
				}
				return appSettingSiteUrlExternal;
			}
		}

		/// <summary>
		/// Returned as configured. This class does not substitute anything into the value.
		/// </summary>
		public static string AppSettingCityLinkDeliveryTrackerUrlHolder
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingCityLinkDeliveryTrackerUrlHolder))
				{
					if (ConfigurationManager.AppSettings["CityLinkDeliveryTrackerUrlHolder"] != null)
					{
						appSettingCityLinkDeliveryTrackerUrlHolder = ConfigurationManager.AppSettings["CityLinkDeliveryTrackerUrlHolder"].ToString();
					}
				}
				return appSettingCityLinkDeliveryTrackerUrlHolder;
			}
		}

		/// <summary>
		/// Reads the all-lowercase key nursebankpath.
		/// </summary>
		public static string AppsettingNurseBankPath
		{
			get
			{
				if (string.IsNullOrEmpty(appsettingnursebankpath))
				{
					if (ConfigurationManager.AppSettings["nursebankpath"] != null)
					{
						appsettingnursebankpath = ConfigurationManager.AppSettings["nursebankpath"].ToString();
					}
				}
				return appsettingnursebankpath;
			}
		}

		/// <summary>
		/// Always has a value, because LoadConfiguration falls back to 10 when the key is absent.
		/// </summary>
		public static int AppSettingCachePatientRefreshInterval
		{
			get { return appSettingCachePatientRefreshInterval; }
		}

		public static int AppSettingCacheUserRefreshInterval
		{
			get { return appSettingCacheUserRefreshInterval; }
		}

		/// <summary>
		/// Measured in bytes. Defaults to 4194304 when not configured.
		/// </summary>
		public static int AppSettingNurseFormMaximumUploadFileSize
		{
			get { return appSettingNurseFormMaximumUploadFileSize; }
		}

		public static int AppSettingANASignatureImageMaximumUploadFileSize
		{
			get { return appSettingANASignatureImageMaximumUploadFileSize; }
		}

		/// <summary>
		/// Both favourites limits default to 50, once through the field initializer and again in
		/// LoadConfiguration.
		/// </summary>
		public static int AppSettingFavouritesLimitForTrust
		{
			get { return appSettingFavouritesLimitForTrust; }
		}

		public static int AppSettingFavouritesLimitForHcp
		{
			get { return appSettingFavouritesLimitForHcp; }
		}

		/// <summary>
		/// Runs once, after the field initializers and before the first access to any static
		/// member. If LoadConfiguration throws, for example on a non-numeric interval, the runtime
		/// wraps the error in TypeInitializationException. Every later use of the class in that
		/// domain then throws the same error.
		/// </summary>
		static ConfigurationHelper()
		{
			LoadConfiguration();
		}


		/// <summary>
		/// The SMS credentials follow the on-demand pattern: fetched on first read, stored when
		/// non-empty, and null when the key is missing.
		/// </summary>
		public static string SMSServiceUsername
		{
			get
			{
				if (string.IsNullOrEmpty(smsserviceusername))
				{
					if (ConfigurationManager.AppSettings["SMSServiceUserName"] != null)
					{
						smsserviceusername = ConfigurationManager.AppSettings["SMSServiceUserName"].ToString();
					}
				}
				return smsserviceusername;
			}
		}

		public static string SMSServicePassword
		{
			get
			{
				if (string.IsNullOrEmpty(smsservicepassword))
				{
					if (ConfigurationManager.AppSettings["SMSServicePassword"] != null)
					{
						smsservicepassword = ConfigurationManager.AppSettings["SMSServicePassword"].ToString();
					}
				}
				return smsservicepassword;
			}
		}

		public static string SMSServiceURL
		{
			get
			{
				if (string.IsNullOrEmpty(smsserviceurl))
				{
					if (ConfigurationManager.AppSettings["SMSServiceURL"] != null)
					{
						smsserviceurl = ConfigurationManager.AppSettings["SMSServiceURL"].ToString();
					}
				}
				return smsserviceurl;
			}
		}

		/// <summary>
		/// The four H2H settings use independent keys. A missing key leaves only that property
		/// null, so callers building a request must check each value.
		/// </summary>
		public static string AppSettingH2HSMSServiceURL
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingH2HSMSServiceURL))
				{
					if (ConfigurationManager.AppSettings["H2HSMSServiceURL"] != null)
					{
						appSettingH2HSMSServiceURL = ConfigurationManager.AppSettings["H2HSMSServiceURL"].ToString();
					}
				}
				return appSettingH2HSMSServiceURL;
			}
		}

		public static string AppSettingH2HSMSServiceId
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingH2HSMSServiceId))
				{
					if (ConfigurationManager.AppSettings["H2HSMSServiceId"] != null)
					{
						appSettingH2HSMSServiceId = ConfigurationManager.AppSettings["H2HSMSServiceId"].ToString();
					}
				}
				return appSettingH2HSMSServiceId;
			}
		}

		public static string AppSettingH2HSMSServiceCode
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingH2HSMSServiceCode))
				{
					if (ConfigurationManager.AppSettings["H2HSMSServiceCode"] != null)
					{
						appSettingH2HSMSServiceCode = ConfigurationManager.AppSettings["H2HSMSServiceCode"].ToString();
					}
				}
				return appSettingH2HSMSServiceCode;
			}
		}

		public static string AppSettingH2HSMSServiceSender
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingH2HSMSServiceSender))
				{
					if (ConfigurationManager.AppSettings["H2HSMSServiceSender"] != null)
					{
						appSettingH2HSMSServiceSender = ConfigurationManager.AppSettings["H2HSMSServiceSender"].ToString();
					}
				}
				return appSettingH2HSMSServiceSender;
			}
		}


		/// <summary>
		/// Returned as configured. This class does not validate the value's length or characters.
		/// </summary>
		public static string AppSettingCaptchaStringCombination
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingCaptchaStringCombination))
				{
					if (ConfigurationManager.AppSettings["CaptchaStringCombination"] != null)
					{
						appSettingCaptchaStringCombination = ConfigurationManager.AppSettings["CaptchaStringCombination"].ToString();
					}
				}
				return appSettingCaptchaStringCombination;
			}
		}

		public static string AppSettingNewUserRegistrationEmail
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingNewUserRegistrationEmail))
				{
					if (ConfigurationManager.AppSettings["NewUserRegistrationEmail"] != null)
					{
						appSettingNewUserRegistrationEmail = ConfigurationManager.AppSettings["NewUserRegistrationEmail"].ToString();
					}
				}
				return appSettingNewUserRegistrationEmail;
			}
		}

		/// <summary>
		/// A string, not a bool. The raw key text is returned and callers compare it themselves.
		/// </summary>
		public static string AppSettingIsDevUAT
		{
			get
			{
				if (string.IsNullOrEmpty(appSettingIsDevUAT))
				{
					if (ConfigurationManager.AppSettings["IsDevUAT"] != null)
					{
						appSettingIsDevUAT = ConfigurationManager.AppSettings["IsDevUAT"].ToString();
					}
				}
				return appSettingIsDevUAT;
			}
		}

		#region Public Methods

		/// <summary>
		/// Reads any appSettings key directly on each call, with no caching. It returns an empty
		/// string rather than null when the key is absent, unlike the properties, which return
		/// null.
		/// </summary>
		public static string GetConfigrationValue(string key)
		{
			if (ConfigurationManager.AppSettings[key] != null)
			{
				return ConfigurationManager.AppSettings[key].ToString();
			}

			return "";
		}


		/// <summary>
		/// Sets the eagerly read settings from appSettings. The method is public, so it can run
		/// again after the constructor. On a repeat call, a key that has gone missing leaves the
		/// bool and string fields at their earlier values. The two refresh intervals, two upload
		/// limits and two favourites limits are reset to their defaults instead.
		/// </summary>
		public static void LoadConfiguration()
		{
			// A flag is true only for the exact text "1". Values such as "true", "yes" or " 1"
			// with a leading space all give false.
			if (ConfigurationManager.AppSettings["EnableEmailSending"] != null)
			{
				appSettingEnableEmailSending = (ConfigurationManager.AppSettings["EnableEmailSending"].ToString() == "1") ? true : false;
			}

			if (ConfigurationManager.AppSettings["IsCachingEnabled"] != null)
			{
				appSettingIsCachingEnabled = (ConfigurationManager.AppSettings["IsCachingEnabled"].ToString() == "1") ? true : false;
			}

			if (ConfigurationManager.AppSettings["ValidateNHSNumber"] != null)
			{
				appSettingValidateNHSNumber = (ConfigurationManager.AppSettings["ValidateNHSNumber"].ToString() == "1") ? true : false;
			}

			if (ConfigurationManager.AppSettings["UseSSL"] != null)
			{
				appSettingUseSSL = (ConfigurationManager.AppSettings["UseSSL"].ToString() == "1") ? true : false;
			}

			// String settings are copied as text. An empty value is stored as empty and, unlike
			// the lazy getters, is not read again later.
			if (ConfigurationManager.AppSettings["SessionTimeoutWarningMsg"] != null)
			{
				appSettingSessionTimeoutWarningMsg = ConfigurationManager.AppSettings["SessionTimeoutWarningMsg"].ToString();
			}

			if (ConfigurationManager.AppSettings["NoOfSessionExtensionPrompts"] != null)
			{
				appSettingNoOfSessionExtensionPrompts = ConfigurationManager.AppSettings["NoOfSessionExtensionPrompts"].ToString();
			}

			if (ConfigurationManager.AppSettings["NoOfDaysBetweenVerificationPrompts"] != null)
			{
				appSettingNoOfDaysBetweenVerificationPrompts = ConfigurationManager.AppSettings["NoOfDaysBetweenVerificationPrompts"].ToString();
			}

			if (ConfigurationManager.AppSettings["NoOfMaxDaysSignaturePasswordExpiry"] != null)
			{
				appSettingNoOfDaysSignaturePasswordExpiry = ConfigurationManager.AppSettings["NoOfMaxDaysSignaturePasswordExpiry"].ToString();
			}

			if (ConfigurationManager.AppSettings["NoOfMaxTimesSignaturePasswordAttempt"] != null)
			{
				appSettingNoOfMaxTimesSignaturePasswordAttempt = ConfigurationManager.AppSettings["NoOfMaxTimesSignaturePasswordAttempt"].ToString();
			}

			if (ConfigurationManager.AppSettings["NoOfMaxInternetAccessAttempts"] != null)
			{
				appSettingNoOfMaxInternetAccessAttempts = ConfigurationManager.AppSettings["NoOfMaxInternetAccessAttempts"].ToString();
			}

			if (ConfigurationManager.AppSettings["ExternalAccessIPAddress"] != null)
			{
				appSettingExternalAccessIPAddress = ConfigurationManager.AppSettings["ExternalAccessIPAddress"].ToString();
			}

			if (ConfigurationManager.AppSettings["EnableSMSTextCodeEmailSending"] != null)
			{
				appSettingEnableSMSTextCodeEmailSending = ConfigurationManager.AppSettings["EnableSMSTextCodeEmailSending"].ToString();
			}

			if (ConfigurationManager.AppSettings["FreeGoPumpProductID"] != null)
			{
				appSettingFreeGoPumpProductId = ConfigurationManager.AppSettings["FreeGoPumpProductID"].ToString();
			}

			if (ConfigurationManager.AppSettings["PerformanceCheckIndicatorForQuery1"] != null)
			{
				appsettingPerformanceCheckIndicatorQuery1 = ConfigurationManager.AppSettings["PerformanceCheckIndicatorForQuery1"].ToString();
			}

			if (ConfigurationManager.AppSettings["PerformanceCheckIndicatorForQuery2"] != null)
			{
				appsettingPerformanceCheckIndicatorQuery2 = ConfigurationManager.AppSettings["PerformanceCheckIndicatorForQuery2"].ToString();
			}

			if (ConfigurationManager.AppSettings["PerformanceCheckIndicatorForQuery3"] != null)
			{
				appsettingPerformanceCheckIndicatorQuery3 = ConfigurationManager.AppSettings["PerformanceCheckIndicatorForQuery3"].ToString();
			}

			if (ConfigurationManager.AppSettings["FifeHealthBoardONSTrustId"] != null)
			{
				appsettingFifeHealthBoardONSTrustId = ConfigurationManager.AppSettings["FifeHealthBoardONSTrustId"].ToString();
			}

			if (ConfigurationManager.AppSettings["FifeHealthBoardHEFTrustId"] != null)
			{
				appsettingFifeHealthBoardHEFTrustId = ConfigurationManager.AppSettings["FifeHealthBoardHEFTrustId"].ToString();
			}

			if (ConfigurationManager.AppSettings["DeliveryOptionIdForAgreedDeliveryDate"] != null)
			{
				appsettingDeliveryOptionIdForAgreedDeliveryDate = ConfigurationManager.AppSettings["DeliveryOptionIdForAgreedDeliveryDate"].ToString();
			}

			if (ConfigurationManager.AppSettings["DeliveryOptionIdFor2to3WorkingDays"] != null)
			{
				appsettingDeliveryOptionIdFor2to3WorkingDays = ConfigurationManager.AppSettings["DeliveryOptionIdFor2to3WorkingDays"].ToString();
			}

			if (ConfigurationManager.AppSettings["DeliveryOptionIdFor4to7WorkingDays"] != null)
			{
				appsettingDeliveryOptionIdFor4to7WorkingDays = ConfigurationManager.AppSettings["DeliveryOptionIdFor4to7WorkingDays"].ToString();
			}

			if (ConfigurationManager.AppSettings["EnableERegistrationPrintToPDF"] != null)
			{
				appSettingEnableERegistrationPrintToPDF = (ConfigurationManager.AppSettings["EnableERegistrationPrintToPDF"].ToString() == "1") ? true : false;
			}

			if (ConfigurationManager.AppSettings["PostcodeAnywhere.Account"] != null)
			{
				appSettingPcaAccount = ConfigurationManager.AppSettings["PostcodeAnywhere.Account"].ToString();
			}

			if (ConfigurationManager.AppSettings["PostcodeAnywhere.License"] != null)
			{
				appSettingPcaLicense = ConfigurationManager.AppSettings["PostcodeAnywhere.License"].ToString();
			}

			if (ConfigurationManager.AppSettings["PostcodeAnywhere.Url"] != null)
			{
				appSettingPcaUrl = ConfigurationManager.AppSettings["PostcodeAnywhere.Url"].ToString();
			}

			// int.Parse throws FormatException on text such as "10 min" and OverflowException on
			// values above 2147483647. Because this runs from the static constructor, either
			// failure makes the whole class unusable.
			if (ConfigurationManager.AppSettings["CachePatientRefreshInterval"] != null)
			{
				appSettingCachePatientRefreshInterval = int.Parse(ConfigurationManager.AppSettings["CachePatientRefreshInterval"].ToString());
			}
			else
			{
				// The value 10 is applied only when the key is absent. A key present with an empty
				// value still reaches int.Parse and throws.
				appSettingCachePatientRefreshInterval = 10;
			}

			if (ConfigurationManager.AppSettings["CacheUserRefreshInterval"] != null)
			{
				appSettingCacheUserRefreshInterval = int.Parse(ConfigurationManager.AppSettings["CacheUserRefreshInterval"].ToString());
			}
			else
			{
				appSettingCacheUserRefreshInterval = 10;
			}

			if (ConfigurationManager.AppSettings["NurseFormMaximumUploadFileSize"] != null)
			{
				appSettingNurseFormMaximumUploadFileSize = int.Parse(ConfigurationManager.AppSettings["NurseFormMaximumUploadFileSize"].ToString());
			}
			else
			{
				// 4194304 is 4 × 1024 × 1024 bytes.
				appSettingNurseFormMaximumUploadFileSize = 4194304; // 4194304 bytes lit. 4mb
			}

			if (ConfigurationManager.AppSettings["ANASignatureImageMaximumUploadFileSize"] != null)
			{
				appSettingANASignatureImageMaximumUploadFileSize = int.Parse(ConfigurationManager.AppSettings["ANASignatureImageMaximumUploadFileSize"].ToString());
			}
			else
			{
				// 204800 is 200 × 1024 bytes.
				appSettingANASignatureImageMaximumUploadFileSize = 204800; // 204800 bytes lit. 200kb
			}

			if (ConfigurationManager.AppSettings["FavouritesLimitForTrust"] != null)
			{
				// A configured value replaces 50 with no lower or upper bound, so 0 or a negative
				// number is stored as given.
				appSettingFavouritesLimitForTrust = int.Parse(ConfigurationManager.AppSettings["FavouritesLimitForTrust"].ToString());
			}
			else
			{
				appSettingFavouritesLimitForTrust = 50;
			}

			if (ConfigurationManager.AppSettings["FavouritesLimitForHcp"] != null)
			{
				appSettingFavouritesLimitForHcp = int.Parse(ConfigurationManager.AppSettings["FavouritesLimitForHcp"].ToString());
			}
			else
			{
				appSettingFavouritesLimitForHcp = 50;
			}
		}
		#endregion
	}
}
