#region Using Directives

using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Collections.Generic;
using System;
using System.Data;


#endregion

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// This is the Application User Entity Class
    /// </summary>
    public class User : EntityBase
    {
        #region Class Members

        /// <summary>
        /// Caches for the derived display strings below; each is filled on first read and is not
        /// refreshed when the source properties change later.
        /// </summary>
        string userQuickDetails = null;
        string userQuickDetailsWithOnlyName = null;
        string hcpANAQuickDetails = null;

        /// <summary>
        /// Backing cache for UserTrustsList; once built it stays as is even if UserTrusts is
        /// replaced or changed.
        /// </summary>
        public List<string> userTrustsList = null;
        string userTrustsAsString = null;
        string searchText = null;
        /// <summary>
        /// Holds change audit rows for the current edit as a DataTable; this class never reads or
        /// fills it.
        /// </summary>
        public DataTable CurrentChangeAudits = null;

        #endregion

        #region Public Properties

        public string CrmReference { get; set; }
        public string SalutationId { get; set; }
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>    
        public string FirstName { get; set; }
        /// <summary>
        /// Gets or sets the middle name.
        /// </summary>
        /// <value>The middle name.</value>   
        public string MiddleName { get; set; }
        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>  
        public string LastName { get; set; }
        /// <summary>
        /// Gets or sets the login name.
        /// </summary>
        /// <value>The login name.</value> 
        public string Username { get; set; }
        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>The email address.</value>   
        public string EmailAddress { get; set; }
        /// <summary>
        /// Gets or sets the TelephoneExtension.
        /// </summary>
        /// <value>The TelephoneExtension.</value> 
        public string TelephoneExtension { get; set; }
        /// <summary>
        /// Gets or sets the TelephoneNumber
        /// </summary>
        /// <value>The TelephoneNumber.</value>  
        public string TelephoneNumber { get; set; }
        /// <summary>
        /// Gets or sets the MobileNumber.
        /// </summary>
        /// <value>The MobileNumber.</value>  
        public string MobileNumber { get; set; }
        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        /// <value>The department.</value> 
        public string Department { get; set; }
        /// <summary>
        /// Get or sets the AddressCountry
        /// </summary>
        public string AddressCountryId { get; set; }
        /// <summary>
        /// Get or sets the AddressCountryDescription
        /// </summary>
        public string AddressCountryDescription { get; set; }

        public string JobTitleId { get; set; }
        /// <summary>
        /// Gets or sets the HospitalId.
        /// </summary>
        /// <value>The HospitalId.</value>  
        public string HospitalId { get; set; }
        /// <summary>
        /// Gets or sets the ContractId
        /// </summary>
        /// <value>The ContractId.</value>
        public string ContractId { get; set; }
        /// <summary>
        /// Gets or sets the TrustId.
        /// </summary>
        /// <value>The TrustId.</value>
        public string TrustId { get; set; }
        /// <summary>
        /// Gets or sets the IsTrustHCPHasViewAccess.
        /// </summary>
        /// <value>The IsTrustHCPHasViewAccess.</value>
        public bool IsTrustHCPHasViewAccess { get; set; }
        /// <summary>
        /// Gets or sets the Trust Name.
        /// </summary>
        /// <value>The Trust Name.</value>
        public string TrustName { get; set; }
        /// <summary>
        /// Gets or sets the RoleId.
        /// </summary>
        /// <value>The RoleId.</value>
        public string RoleId { get; set; }
        /// <summary>
        /// Gets or sets the ActiveStatusId
        /// </summary>
        /// <value>The ActiveStatusId.</value>
        public string ActiveStatusId { get; set; }
        /// <summary>
        /// Gets or sets the SignatureImageFilePath.
        /// </summary>
        /// <value>The SignatureImageFilePath.</value>
        public string SignatureImageFilePath { get; set; }
        /// <summary>
        /// Gets or sets the HasSignatureStampImage.
        /// </summary>
        /// <value>The HasSignatureStampImage.</value>
        public bool HasSignatureStampImage { get; set; }

        public byte[] SignatureImageArray { get; set; }
        /// <summary>
        /// Gets or sets the UserId.
        /// </summary>
        /// <value>The UserId.</value>
        public string UserId { get; set; }
        /// <summary>
        /// Built once as "Name : Username : EmailAddress"; if the result is empty it is rebuilt on
        /// every read.
        /// </summary>
        public string UserQuickDetails
        {
            get
            {
                if (string.IsNullOrEmpty(userQuickDetails))
                    userQuickDetails = UtilityHelper.ConvertListToGenericDelimited(new List<string> { this.Name, this.Username, this.EmailAddress }, " : ");

                return userQuickDetails;
            }
        }


        /// <summary>
        /// Holds only Name, built through the same delimited helper with a two-space separator and
        /// cached the same way.
        /// </summary>
        public string UserQuickDetailsWithOnlyName
        {
            get
            {
                if (string.IsNullOrEmpty(userQuickDetailsWithOnlyName))
                    userQuickDetailsWithOnlyName = UtilityHelper.ConvertListToGenericDelimited(new List<string> { this.Name }, "  ");

                return userQuickDetailsWithOnlyName;
            }
        }

        public string UserDisplayDetails
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Built from Name, HospitalName and EmailAddress with " : " between them and cached after
        /// the first non-empty result.
        /// </summary>
        public string HcpANAQuickDetails
        {
            get
            {
                if (string.IsNullOrEmpty(hcpANAQuickDetails))
                    hcpANAQuickDetails = UtilityHelper.ConvertListToGenericDelimited(new List<string> { this.Name, this.HospitalName, this.EmailAddress }, " : ");

                return hcpANAQuickDetails;
            }
        }
        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            // Plain concatenation, so a null part gives an empty string and leaves the space in
            // place: FirstName "Ann" with null LastName gives "Ann ".
            get
            {
                return FirstName + " " + LastName;

            }
        }

        /// <summary>
        /// FirstName must be non-empty, because Substring(0, 1) throws on an empty string and a
        /// null FirstName throws NullReferenceException. "Ann" with "Lee" gives "A.Lee".
        /// </summary>
        public string NameWithInitial
        {
            get
            {
                return FirstName.Substring(0, 1) + "." + LastName;

            }
        }

        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressTown { get; set; }
        public string AddressPostcode { get; set; }
        /// <summary>
        /// Splits on a single space and returns the first part, so "AB1 2CD" gives "AB1". A
        /// postcode without a space comes back whole, and a null or empty one gives "".
        /// </summary>
        public string AddressPostcodeOuter
        {
            get
            {
                if (!string.IsNullOrEmpty(AddressPostcode) && AddressPostcode.Split(' ').Length > 0)
                    return AddressPostcode.Split(' ')[0];
                return "";
            }
        }
        /// <summary>
        /// Returns the second space-separated part, so "AB1 2CD" gives "2CD". It is "" when there
        /// is no space, and any parts after a second space are dropped.
        /// </summary>
        public string AddressPostcodeInner
        {
            get
            {
                if (!string.IsNullOrEmpty(AddressPostcode) && AddressPostcode.Split(' ').Length > 1)
                    return AddressPostcode.Split(' ')[1];
                return "";
            }
        }

        /// <summary>
        /// Address parts joined by commas; the true flag is passed through to the helper for how
        /// empty parts are treated.
        /// </summary>
        public string UserAddress
        {
            get
            {
                return UtilityHelper.ConvertListToCommaDelimited(new List<string> { this.AddressLine1, this.AddressLine2, this.AddressLine3, this.AddressTown, this.AddressPostcode }, true);
            }
        }
        /// <summary>
        /// Same address parts as UserAddress, joined with newlines for multi-line display.
        /// </summary>
        public string UserAddressLineFormatted
        {
            get
            {
                return UtilityHelper.ConvertListToGenericDelimited(new List<string> { this.AddressLine1, this.AddressLine2, this.AddressLine3, this.AddressTown, this.AddressPostcode }, "\n");
            }
        }

        public bool IsAddressDifferentAsDU { get; set; }


        /// <summary>
        /// Gets or sets the SalutationDescription.
        /// </summary>
        /// <value>The SalutationDescription.</value>
        public string SalutationDescription { get; set; }

        /// <summary>
        /// Gets or sets the JobTitleDescription.
        /// </summary>
        /// <value>The JobTitleDescription.</value>
        public string JobTitleDescription { get; set; }

        public string JobTitleShortCode { get; set; }


        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value> 
        public string Password { get; set; }

        public string UserSecurityQuestionId1 { get; set; }
        public string UserSecurityAnswer1 { get; set; }
        public string UserSecurityQuestionId2 { get; set; }
        public string UserSecurityAnswer2 { get; set; }
        public string UserSecurityQuestionId3 { get; set; }
        public string UserSecurityAnswer3 { get; set; }

        /// <summary>
        /// Gets or sets the IsRegistrationComplete.
        /// </summary>
        /// <value>The IsRegistrationComplete</value>
        public bool IsRegistrationComplete { get; set; }

        /// <summary>
        /// Gets or sets the IsPasswordChangeRequired.
        /// </summary>
        /// <value>The IsPasswordChangeRequired</value>
        public bool IsPasswordChangeRequired { get; set; }

        /// <summary>
        /// Gets or sets the IsEnableFullScreen.
        /// </summary>
        /// <value>The IsEnableFullScreen.</value>
        public bool IsEnableFullScreen { get; set; }

        /// <summary>
        /// Gets or sets the IsEnableAutoSave.
        /// </summary>
        /// <value>The IsEnableAutoSave.</value>
        public bool IsEnableAutoSave { get; set; }

        /// <summary>
        /// Gets or sets the IsEnableStickySearch.
        /// </summary>
        /// <value>The IsEnableStickySearch.</value>
        public bool IsEnableStickySearch { get; set; }

        /// <summary>
        /// Gets or sets the IsEnableCloseWindowOnLogOff.
        /// </summary>
        /// <value>The IsEnableCloseWindowOnLogOff.</value>
        public bool IsEnableCloseWindowOnLogOff { get; set; }

        /// <summary>
        /// Gets or sets the IsEnableQuickTip.
        /// </summary>
        /// <value>The IsEnableQuickTip.</value>
        public bool IsEnableQuickTip { get; set; }

        /// <summary>
        /// Gets or sets DefaultDisplayPatientPerView
        /// </summary>
        public string DefaultDisplayPatientPerView { get; set; }

        /// <summary>
        /// Gets or sets DefaultDisplaySortColumn
        /// </summary>
        public string DefaultDisplaySortColumn { get; set; }

        /// <summary>
        /// Gets or sets DefaultDisplayFilterHcp
        /// </summary>
        public string DefaultDisplayFilterHcpId { get; set; }

        /// <summary>
        /// Gets or sets DefaultDisplayFilterTrust
        /// </summary>
        public string DefaultDisplayFilterTrustId { get; set; }

        /// <summary>
        /// Gets or sets DefaultDisplayFilterPatientStatus
        /// </summary>
        public string DefaultDisplayFilterPatientStatusId { get; set; }

        /// <summary>
        /// Gets or sets DefaultDisplayFilterPatientSubmissionStatus
        /// </summary>
        public string DefaultDisplayFilterPatientSubmissionStatusId { get; set; }

        /// <summary>
        /// Gets or sets DefaultDisplayFavouriteListLength
        /// </summary>
        public int? DefaultDisplayFavouriteListLenth { get; set; }

        /// <summary>
        /// Gets or sets IsHasPSSFAdminAccess
        /// </summary>
        public bool IsHasPSSFAdminAccess { get; set; }

        /// <summary>
        /// Gets or sets DefaultDisplayAdultOrPaediatric
        /// </summary>
        public string DefaultDisplayAdultPaediatric { get; set; }

        /// <summary>
        /// Gets or sets the SecurityToken.
        /// </summary>
        /// <value>The SecurityToken.</value>
        public string SecurityToken { get; set; }

        /// <summary>
        /// Gets or sets the SubmissionStatus.
        /// </summary>
        /// <value>The SubmissionStatus.</value>
        public string UserSubmissionStatusId { get; set; }

        /// <summary>
        /// Gets or sets the UserSubmissionStatusDescription.
        /// </summary>
        /// <value>The UserSubmissionStatusDescription.</value>
        public string UserSubmissionStatusDescription { get; set; }

        public bool IsAccountLocked { get; set; }

        public string LastUserRegimentId { get; set; }

        public string CurrentUserRegimentId { get; set; }

        public bool IsHasPendingRegiment { get; set; }

        public DateTime? DateLastLoggedIn { get; set; }
        /// <summary>
        /// Gets or sets the UserSubmissionDateTimeRejected.
        /// </summary>
        /// <value>The UserSubmissionDateTimeRejected.</value>
        public DateTime? UserSubmissionDateTimeRejected { get; set; }

        /// <summary>
        /// Gets or sets the UserSubmissionDateTimeAccepted.
        /// </summary>
        /// <value>The UserSubmissionDateTimeAccepted.</value>
        public DateTime? UserSubmissionDateTimeAccepted { get; set; }

        /// <summary>
        /// Gets or sets the UserSubmissionDateTimeIssued.
        /// </summary>
        /// <value>The UserSubmissionDateTimeIssued.</value>
        public DateTime? UserSubmissionDateTimeIssued { get; set; }

        /// <summary>
        /// Uses a fixed day-first 24-hour pattern, so 5 March 2024 at 14:07 shows as "05/03/2024
        /// 14:07"; "N/A" when never logged in.
        /// </summary>
        public string DateLastLoggedInText
        {
            get
            {
                if (!DateLastLoggedIn.HasValue)
                    return "N/A";
                else
                    return DateLastLoggedIn.Value.ToString("dd/MM/yyyy HH:mm");
            }
        }
        public DateTime? DateCurrentLoggedIn { get; set; }
        public DateTime? DateLastLocked { get; set; }

        public bool IsHasAnExistingAutoCache { get; set; }

        public bool IsReceiveNurseFormAlert { get; set; }

        /// <summary>
        /// Gets or sets the IsHCPHasViewTaskAccess.
        /// </summary>
        /// <value>The IsHCPHasViewTaskAccess</value>
        public bool IsHCPHasViewTaskAccess { get; set; }
        /// <summary>
        /// Gets or sets the IsReceiveSMSAlerts.
        /// </summary>
        /// <value>The IsReceiveSMSAlerts</value>
        public bool IsReceiveSMSAlerts { get; set; }
        /// <summary>
        /// Gets or sets the IsNotifyAcknowledged.
        /// </summary>
        /// <value>The IsNotifyAcknowledged</value>
        public bool IsNotifyAcknowledged { get; set; }
        /// <summary>
        /// Gets or sets the IsNotifyBooked.
        /// </summary>
        /// <value>The IsNotifyBooked</value>
        public bool IsNotifyBooked { get; set; }
        /// <summary>
        /// Gets or sets the IsNotifyCompleted.
        /// </summary>
        /// <value>The IsNotifyCompleted</value>
        public bool IsNotifyCompleted { get; set; }
        /// <summary>
        /// Gets or sets the IsNotifyCancelled.
        /// </summary>
        /// <value>The IsNotifyCancelled</value>
        public bool IsNotifyCancelled { get; set; }
        /// <summary>
        /// Gets or sets the AutoCacheContents.
        /// </summary>
        /// <value>The AutoCacheContents.</value>
        public string AutoCacheContents { get; set; }

        /// <summary>
        /// Gets or sets the last auto cached date.
        /// </summary>
        /// <value>The Last auto cached date.</value>
        public DateTime? DateLastAutoCached { get; set; }

        /// <summary>
        /// Gets or sets the RoleDescription.
        /// </summary>
        /// <value>The RoleDescription.</value> 
        public string RoleDescription { get; set; }

        public string HospitalName { get; set; }
        public string ContractName { get; set; }
        public string ActiveStatusDescription { get; set; }

        public Role Role { get; set; }
        public List<UserFavouriteProduct> UserFavourites { get; set; }
        /// <summary>
        /// Starts as an empty list, not null, so the derived trust properties only meet null if a
        /// caller assigns null.
        /// </summary>
        public List<UserTrustAccess> UserTrusts = new List<UserTrustAccess>();


        /// <summary>
        /// Trust ids are lower-cased so that comparisons against this list ignore case. An entry
        /// with a null TrustId throws here. The result is cached on first read.
        /// </summary>
        public List<string> UserTrustsList
        {
            get
            {
                // An empty list is cached when there are no trusts, so trusts added afterwards do
                // not show until userTrustsList is reset to null.
                if (userTrustsList == null)
                {

                    userTrustsList = new List<string>();

                    if (this.UserTrusts != null && this.UserTrusts.Count > 0)
                    {
                        userTrustsList = new List<string>();
                        foreach (UserTrustAccess item in UserTrusts)
                        {
                            userTrustsList.Add(item.TrustId.ToLower());
                        }
                    }
                }
                return userTrustsList;
            }
        }



        /// <summary>
        /// Lower-cased trust ids joined by commas, or "None" when there are none. Setting the value
        /// replaces the cache, and setting null or "" makes the next read rebuild it.
        /// </summary>
        public string UserTrustsAsString
        {
            get
            {
                if (string.IsNullOrEmpty(userTrustsAsString))
                {
                    if (this.UserTrusts != null && this.UserTrusts.Count > 0)
                    {
                        List<string> userTrustsList = new List<string>();
                        foreach (UserTrustAccess item in UserTrusts)
                        {
                            userTrustsList.Add(item.TrustId.ToLower());
                        }
                        userTrustsAsString = UtilityHelper.ConvertListToCommaDelimited(userTrustsList, false);
                    }
                    else
                    {
                        userTrustsAsString = "None";
                    }

                }
                return userTrustsAsString;
            }
            set
            {
                userTrustsAsString = value;
            }
        }

        /// <summary>
        /// Lower-cased first name, last name, username and email joined by spaces for
        /// case-insensitive matching, cached on the first non-empty build.
        /// </summary>
        public string SearchText
        {
            get
            {
                if (string.IsNullOrEmpty(searchText))
                    searchText = UtilityHelper.ConvertListToGenericDelimited(new List<string> { this.FirstName, this.LastName, this.Username, this.EmailAddress }, " ").ToLower();

                return searchText;
            }
        }
        /// <summary>
        /// Gets or sets the IndividualEmailAddress.
        /// </summary>
        /// <value>The IndividualEmailAddress.</value> 
        public string IndividualEmailAddress { get; set; }


        /// <summary>
        /// Gets or sets the date for LastVerifiedDate.
        /// </summary>
        /// <value>The LastVerifiedDate.</value>
        public DateTime? LastVerifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the IsRestrictCytebexFeedsOnly.
        /// </summary>
        /// <value>The IsRestrictCytebexFeedsOnly flag value.</value>
        public bool IsRestrictCytebexFeedsOnly { get; set; }

        public bool IsEnableInternetAccess { get; set; }
        public DateTime? DateDeleted { get; set; }
        /// <summary>
        /// Gets or sets the Esignature Password.
        /// </summary>
        /// <value>The Esignature Password</value>
        public string EsignaturePassword { get; set; }
        /// <summary>
        /// Gets or sets the LasteSignSubmittedDate of the user.
        /// </summary>
        /// <value>The LasteSignSubmittedDate</value>
        public DateTime? LasteSignSubmittedDate { get; set; }
        /// <summary>
        /// Gets or sets the LastLoginSubmittedDate of the user.
        /// </summary>
        /// <value>The LastLoginSubmittedDate</value>
        public DateTime? LastLoginSubmittedDate { get; set; }

        /// <summary>
        /// Appends the trust in brackets only when TrustName is non-empty: "Ann Lee (North)",
        /// otherwise just Name.
        /// </summary>
        public string NameWithTrustName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.TrustName))
                {
                    return this.Name + " (" + this.TrustName + ")";
                }
                return this.Name;
            }
        }
        #endregion
    }
}
