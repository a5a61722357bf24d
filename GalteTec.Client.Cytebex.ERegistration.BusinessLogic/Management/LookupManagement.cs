namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management
{
    #region Global namespaces

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using System.Text;
    using System.Transactions;
    using System.Windows.Forms;

    using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM;
    using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
    using GalteTec.Client.Cytebex.ERegistration.Common;
    using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
    using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
    using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
    using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
    using GalteTec.Client.Cytebex.ERegistration.Common.Search;
    using GalteTec.Client.Cytebex.ERegistration.DataAccess;

    #endregion

    /// <summary>
    /// LookupManagement Class
    /// </summary>
    public static class LookupManagement
    {
        #region CRM Query

        /// <summary>
        /// CrmExecuteDatasetQuery method
        /// </summary>
        /// <param name="query">The select query</param>
        /// <returns>Dataset</returns>
        public static DataSet CrmExecuteDatasetQuery(string query)
        {
            // Hands the query text to the CRM reader provider unchanged and returns its DataSet.
            // MigrationTaskProcess runs both of its CRM selects through here, so the text must
            // already be complete SQL with every literal quoted.
            return CrmReaderDataProvider.ExecuteDatasetQuery(query);
        }

        #endregion

        #region Address Type

        /// <summary>
        /// AddressTypeSearch method
        /// </summary>
        /// <param name="isActive">If active</param>
        /// <returns>AddressType Object</returns>
        public static Dictionary<string, AddressType> AddressTypeSearch(bool? isActive)
        {
            // The nullable flag is forwarded as given, so the data layer alone decides how null
            // differs from true or false. The result is a dictionary keyed by string, as in every
            // typed search in this class.
            return LookupDataProvider.AddressTypeSearch(isActive);
        }

        /// <summary>
        /// AddressTypeSave method
        /// </summary>
        /// <param name="addressType">The AddressType Object</param>
        public static void AddressTypeSave(AddressType addressType)
        {
            // The save call, the response check and both throws sit inside one try so that the two
            // catches below can sort the outcome by exception type. Most save methods in this
            // class repeat this shape.
            try
            {
                // The user id is read from WebManager at the moment of the call and passed with
                // the entity, so the id recorded is whoever WebManager reports as logged in.
                ResponseCode responseCode = LookupDataProvider.AddressTypeSave(addressType, WebManager.CurrentLoggedUserId);

                // Success is the only code that refreshes the cache. Duplicate becomes a message
                // for the user, and every other code becomes a generic failure.
                if (responseCode == ResponseCode.Success)
                {
                    // Reloads ListManager's address type cache so that lists read elsewhere
                    // include the saved change. It runs only after the data layer has answered
                    // Success.
                    ListManager.RefreshAddressTypesList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    // UserException carries text meant for the user. The first catch below
                    // rethrows it without passing it to ExceptionHandler.
                    throw new UserException("Unable to save. An address type already exists on the system with the same description or shortcode");
                }
                else
                {
                    // Any code other than Success or Duplicate ends here. This
                    // ApplicationException is caught by the general catch below, so it is
                    // processed by ExceptionHandler before it reaches the caller.
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                // This clause must come before the Exception clause, because the compiler rejects
                // a specific catch placed after a general one. The bare throw keeps the original
                // stack trace, so user errors pass through untouched.
                throw;
            }
            catch (Exception ex)
            {
                // Every other exception goes to ExceptionHandler first. That includes the
                // ApplicationException thrown above and any failure inside the provider call or
                // the cache refresh.
                ExceptionHandler.ProcessException(ex);
                // The bare throw rethrows the same exception object with its stack trace, so the
                // caller still sees the failure after it has been processed.
                throw;
            }
        }

        /// <summary>
        /// AddressTypeGet method
        /// </summary>
        /// <param name="addressTypeId">The address type id</param>
        /// <returns>AddressType Object</returns>
        public static AddressType AddressTypeGet(string addressTypeId)
        {
            // Returns whatever the provider yields for the id. There is no null check and no cache
            // lookup here.
            return LookupDataProvider.AddressTypeGet(addressTypeId);
        }

        /// <summary>
        /// AddressTypeDelete method
        /// </summary>
        /// <param name="addressTypeId">The AddressType id to delete</param> 
        public static void AddressTypeDelete(string addressTypeId)
        {
            // Deletes have no response code to check. An exception from the provider propagates
            // directly, is not passed to ExceptionHandler, and skips the refresh below.
            LookupDataProvider.AddressTypeDelete(addressTypeId, WebManager.CurrentLoggedUserId);

            // The refresh runs only after the delete has returned, so ListManager's cached address
            // types are reloaded from the data layer's current state.
            ListManager.RefreshAddressTypesList();
        }

        #endregion

        #region Delivery Option

        /// <summary>
        /// DeliveryOptionAllSearch method
        /// </summary>
        /// <returns>the DeliveryOption object</returns>
        public static Dictionary<string, DeliveryOption> DeliveryOptionAllSearch()
        {
            // Takes no filter and returns the provider's full delivery option dictionary.
            // ListManager's cache is not read here.
            return LookupDataProvider.DeliveryOptionAllSearch();
        }

        /// <summary>
        /// DeliveryOptionGet method
        /// </summary>
        /// <param name="deliveryOptionId">The DeliveryOption id</param>
        /// <returns>DeliveryOption Object</returns>
        public static DeliveryOption DeliveryOptionGet(string deliveryOptionId)
        {
            // Looks up a single delivery option by id through the provider. Any not-found handling
            // is left to the data layer.
            return LookupDataProvider.DeliveryOptionGet(deliveryOptionId);
        }

        /// <summary>
        /// DeliveryOptionSave method
        /// </summary>
        /// <param name="deliveryOption">The deliveryOption Object</param>
        public static void DeliveryOptionSave(DeliveryOption deliveryOption)
        {
            try
            {
                // Same save shape as AddressTypeSave, stamped with the current user's id. The
                // delivery option cache is the one reloaded on Success.
                ResponseCode responseCode = LookupDataProvider.DeliveryOptionSave(deliveryOption, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads only the delivery option list. Trust-specific results from
                    // DeliveryOptionSearchBasedonTrust come from the provider and do not read this
                    // cache.
                    ListManager.RefreshDeliveryOptionList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    // The message tells the user the clash is on name or shortcode. The check
                    // itself happens in the data layer, and this method only maps the Duplicate
                    // code to text.
                    throw new UserException("Unable to save. A Delivery Schedule already exists on the system with the same name or shortcode");
                }
                else
                {
                    // Reached for any code other than Success and Duplicate. It is then processed
                    // and rethrown by the general catch below.
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// DeliveryOptionSearchBasedonTrust method
        /// </summary>
        /// <param name="trustId">The trust Id</param>
        /// <returns>the DeliveryOption object</returns>
        public static Dictionary<string, DeliveryOption> DeliveryOptionSearchBasedonTrust(string trustId)
        {
            // Filters delivery options by trust id in the data layer and returns a fresh
            // dictionary on each call.
            return LookupDataProvider.DeliveryOptionSearchBasedonTrust(trustId);
        }

        #endregion

        #region Nurse Form Type

        /// <summary>
        /// NurseFormTypeSearch method
        /// </summary>
        /// <param name="isActive">If active</param>
        /// <returns>NurseFormType Object</returns>
        public static Dictionary<string, NurseFormType> NurseFormTypeSearch(bool? isActive)
        {
            // Passes the active filter through, so null, true and false are interpreted by the
            // data layer.
            return LookupDataProvider.NurseFormTypeSearch(isActive);
        }

        /// <summary>
        /// NurseFormTypeSave method
        /// </summary>
        /// <param name="nurseFormType">The NurseFormType Object</param>
        public static void NurseFormTypeSave(NurseFormType nurseFormType)
        {
            try
            {
                // Nurse form types follow the same save shape, with the current user's id passed
                // alongside the entity.
                ResponseCode responseCode = LookupDataProvider.NurseFormTypeSave(nurseFormType, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads the nurse form type cache only after the data layer has reported
                    // Success.
                    ListManager.RefreshNurseFormTypesList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    // Duplicate is mapped to a message naming description or shortcode as the
                    // clashing fields. Like the other user messages, it skips ExceptionHandler.
                    throw new UserException("Unable to save. A nurse form type already exists on the system with the same description or shortcode");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// NurseFormTypeGet method
        /// </summary>
        /// <param name="nurseFormTypeId">The nurse form type id</param>
        /// <returns>NurseFormType Object</returns>
        public static NurseFormType NurseFormTypeGet(string nurseFormTypeId)
        {
            // Single lookup by id. The result is whatever the provider returns, including null if
            // the provider returns null.
            return LookupDataProvider.NurseFormTypeGet(nurseFormTypeId);
        }

        /// <summary>
        /// NurseFormTypeDelete method
        /// </summary>
        /// <param name="nurseFormTypeId">The NurseFormType id to delete</param> 
        public static void NurseFormTypeDelete(string nurseFormTypeId)
        {
            // The delete is stamped with the current user's id. A provider exception stops the
            // method before the cache refresh.
            LookupDataProvider.NurseFormTypeDelete(nurseFormTypeId, WebManager.CurrentLoggedUserId);

            // Keeps the cached nurse form type list in step with the delete that has just
            // completed.
            ListManager.RefreshNurseFormTypesList();
        }

        #endregion

        #region System Notification Contact

        /// <summary>
        /// SystemNotificationContactSearch method
        /// </summary>
        /// <param name="isActive">If active</param>
        /// <returns>SystemNotificationContact Object</returns>
        public static Dictionary<string, SystemNotificationContact> SystemNotificationContactSearch(bool? isActive)
        {
            // Searches notification contacts with the active flag forwarded unchanged. No
            // ListManager cache is involved for this type.
            return LookupDataProvider.SystemNotificationContactSearch(isActive);
        }

        /// <summary>
        /// SystemNotificationContactSave method
        /// </summary>
        /// <param name="systemNotificationContact">The SystemNotificationContact Object</param>
        public static void SystemNotificationContactSave(SystemNotificationContact systemNotificationContact)
        {
            // Unlike the cached lookups, this save ignores any result from the provider, maps no
            // duplicate, refreshes no cache, and lets a provider exception propagate without
            // ExceptionHandler.
            LookupDataProvider.SystemNotificationContactSave(systemNotificationContact, WebManager.CurrentLoggedUserId);
        }

        /// <summary>
        /// SystemNotificationContactGet method
        /// </summary>
        /// <param name="systemNotificationContactId">The system notification contact id</param>
        /// <returns>SystemNotificationContact Object</returns>
        public static SystemNotificationContact SystemNotificationContactGet(string systemNotificationContactId)
        {
            // Single lookup by id through the provider.
            return LookupDataProvider.SystemNotificationContactGet(systemNotificationContactId);
        }

        /// <summary>
        /// SystemNotificationContactDelete method
        /// </summary>
        /// <param name="systemNotificationContactId">The SystemNotificationContact id to delete</param> 
        public static void SystemNotificationContactDelete(string systemNotificationContactId)
        {
            // The delete is stamped with the current user's id. No cache exists for this type, so
            // nothing is refreshed.
            LookupDataProvider.SystemNotificationContactDelete(systemNotificationContactId, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Letter

        /// <summary>
        /// LetterSearch method
        /// </summary>
        /// <param name="letterSearch">The letter search</param>
        /// <returns>Letter Object</returns>
        public static Dictionary<string, Letter> LetterSearch(LetterSearch letterSearch)
        {
            // The criteria object is passed whole, so the filtering rules live in the data layer.
            return LookupDataProvider.LetterSearch(letterSearch);
        }

        /// <summary>
        /// LetterSave method
        /// </summary>
        /// <param name="letter">The Letter Object</param>
        public static void LetterSave(Letter letter)
        {
            try
            {
                // Letters are checked for duplicate descriptions only. The letter cache is
                // refreshed only on OK, the code the data layer answers for a saved letter.
                ResponseCode responseCode = LookupDataProvider.LetterSave(letter, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.OK)
                {
                    // Reloads the cached letter list, which is the only list this save touches.
                    ListManager.RefreshLettersList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    throw new UserException("Unable to save. A letter already exists on the system with the same description");
                }
                else
                {
                    // Any code other than OK or Duplicate, including Success, is treated here as a
                    // failure and processed below.
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// LetterGet method
        /// </summary>
        /// <param name="letterId">The letter id</param>
        /// <returns>Letter Object</returns>
        public static Letter LetterGet(string letterId)
        {
            // Single letter by id. The letter file contents used by CreateLetter come from the
            // template folder, not from this object.
            return LookupDataProvider.LetterGet(letterId);
        }

        /// <summary>
        /// LetterDelete method
        /// </summary>
        /// <param name="letterId">The Letter id to delete</param> 
        public static void LetterDelete(string letterId)
        {
            // The delete is stamped with the current user's id. A failure propagates before the
            // letter cache is reloaded.
            LookupDataProvider.LetterDelete(letterId, WebManager.CurrentLoggedUserId);

            // Keeps ListManager's letter list matching the data after a delete.
            ListManager.RefreshLettersList();
        }

        #endregion

        #region Letter Tag

        /// <summary>
        /// LetterTagSearch method
        /// </summary>
        /// <returns>LetterTag Object</returns>
        public static Dictionary<string, LetterTag> LetterTagSearch()
        {
            // Returns all letter tags from the provider. This method takes no filter arguments.
            return LookupDataProvider.LetterTagSearch();
        }

        /// <summary>
        /// LetterTagCategorySearch method
        /// </summary>
        /// <returns>LetterTagCategory Object</returns>
        public static Dictionary<string, LetterTagCategory> LetterTagCategorySearch()
        {
            // Returns all letter tag categories from the provider.
            return LookupDataProvider.LetterTagCategorySearch();
        }

        /// <summary>
        /// LetterTagSave method
        /// </summary>
        /// <param name="letterTagCategoryId">The letter tag category id</param>
        /// <param name="letterTagShortcode">The letter tag shortcode</param>
        /// <param name="letterTagDescription">The letter tag description</param>
        public static void LetterTagSave(string letterTagCategoryId, string letterTagShortcode, string letterTagDescription)
        {
            // Saves a tag from three loose strings. No user id and no response code are involved,
            // and no cache is refreshed.
            LookupDataProvider.LetterTagSave(letterTagCategoryId, letterTagShortcode, letterTagDescription);
        }

        /// <summary>
        /// LetterTagDelete method
        /// </summary>
        /// <param name="letterTagId">The letter tag id to delete</param> 
        public static void LetterTagDelete(string letterTagId)
        {
            // Deletes a tag by id. Unlike most deletes in this class, no user id is passed.
            LookupDataProvider.LetterTagDelete(letterTagId);
        }
        #endregion

        #region System QuickTip

        /// <summary>
        /// SystemQuickTipSave method
        /// </summary>
        /// <param name="systemQuickTip">The systemQuickTip Object</param>
        /// <param name="userId">The user id</param>
        public static void SystemQuickTipSave(SystemQuickTip systemQuickTip, string userId)
        {
            // The user id comes from the caller rather than WebManager, so this method does not
            // depend on a current web user.
            LookupDataProvider.SystemQuickTipSave(systemQuickTip, userId);
        }

        #endregion

        #region Letter Access

        /// <summary>
        /// LetterAccessSearch method
        /// </summary>
        /// <param name="letterId">The letter id</param>
        /// <param name="contractId">The contract id</param>
        /// <param name="isIncluded">If included</param>
        /// <returns>Dataset</returns>
        public static DataSet LetterAccessSearch(string letterId, string contractId, bool? isIncluded)
        {
            // Returns a DataSet rather than a typed dictionary. Both ids and the nullable
            // isIncluded flag are forwarded for the data layer to interpret.
            return LookupDataProvider.LetterAccessSearch(letterId, contractId, isIncluded);
        }

        /// <summary>
        /// LetterAccessSave method
        /// </summary>
        /// <param name="letterId">The letter id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void LetterAccessSave(string letterId, string trustId, bool isDeleted)
        {
            // Handles one letter and trust pair per call. The isDeleted flag is forwarded as
            // given, together with the current user's id.
            LookupDataProvider.LetterAccessSave(letterId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        /// <summary>
        /// LetterAccessClear method
        /// </summary>
        /// <param name="letterId">The letter id</param>     
        public static void LetterAccessClear(string letterId)
        {
            // Clears a letter's access entries in one provider call, stamped with the current
            // user. No cache is refreshed.
            LookupDataProvider.LetterAccessClear(letterId, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region NurseManager

        /// <summary>
        /// NurseManagerSearch method
        /// </summary>
        /// <param name="nurseManagerSearch">The nurse manager search</param>
        /// <returns>NurseManager Object</returns>
        public static Dictionary<string, NurseManager> NurseManagerSearch(NurseManagerSearch nurseManagerSearch)
        {
            // Forwards the nurse manager criteria object to the provider and returns its
            // dictionary.
            return LookupDataProvider.NurseManagerSearch(nurseManagerSearch);
        }

        /// <summary>
        /// NurseManagerSave method
        /// </summary>
        /// <param name="nurseManager">The NurseManager Object</param>
        public static void NurseManagerSave(NurseManager nurseManager)
        {
            try
            {
                // Nurse managers use the same save shape, with the current user's id passed to the
                // provider.
                ResponseCode responseCode = LookupDataProvider.NurseManagerSave(nurseManager, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads the nurse manager cache only after the data layer has reported
                    // Success.
                    ListManager.RefreshNurseManagersList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    // For this type the message gives email address as the field that clashed.
                    throw new UserException("Unable to save. A Nurse Manager already exists on the system with the same email address");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// NurseManagerGet method
        /// </summary>
        /// <param name="nurseManagerId">The NurseManager id</param>
        /// <returns>NurseManager Object</returns>
        public static NurseManager NurseManagerGet(string nurseManagerId)
        {
            // Single nurse manager by id through the provider.
            return LookupDataProvider.NurseManagerGet(nurseManagerId);
        }

        /// <summary>
        /// NurseManagerDelete method
        /// </summary>
        /// <param name="nurseManagerId">The NurseManager id to delete</param> 
        public static void NurseManagerDelete(string nurseManagerId)
        {
            // A failed delete throws before the cache reload below.
            LookupDataProvider.NurseManagerDelete(nurseManagerId, WebManager.CurrentLoggedUserId);

            // Reloads cached nurse managers after the delete.
            ListManager.RefreshNurseManagersList();
        }

        #endregion

        #region MessageBoard

        /// <summary>
        /// MessageBoardSearch method
        /// </summary>
        /// <returns>MessageBoard Object</returns>
        public static Dictionary<string, MessageBoard> MessageBoardSearch()
        {
            // Returns all message boards from the provider. No criteria are passed.
            return LookupDataProvider.MessageBoardSearch();
        }

        /// <summary>
        /// MessageBoardSave method
        /// </summary>
        /// <param name="messageBoard">The MessageBoard Object</param>
        public static void MessageBoardSave(MessageBoard messageBoard)
        {
            try
            {
                // Message board saves have no Duplicate mapping. Any code other than Success
                // becomes an ApplicationException and goes through ExceptionHandler.
                ResponseCode responseCode = LookupDataProvider.MessageBoardSave(messageBoard, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Returns on Success without refreshing any cache, because message boards are
                    // not held in ListManager here.
                    return;
                }
                else
                {
                    // Covers every non-Success code, including any duplicate the data layer might
                    // report.
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// PatientMessageBoardSave method
        /// </summary>
        /// <param name="patientid">The patient id</param>
        /// <param name="messageboardid">The messageboard-id</param>
        public static void PatientMessageBoardSave(string patientid, string messageboardid)
        {
            try
            {
                // Links a patient to a message board. No user id is passed for this save.
                ResponseCode responseCode = LookupDataProvider.PatientMessageBoardSave(patientid, messageboardid);

                if (responseCode == ResponseCode.Success)
                {
                    // Success ends the method with nothing further to update.
                    return;
                }
                else
                {
                    // Any other code becomes a processed ApplicationException. No code here is
                    // mapped to a user message.
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// MessageBoardGet method
        /// </summary>
        /// <param name="messageBoardId">The MessageBoard id</param>
        /// <returns>MessageBoard Object</returns>
        public static MessageBoard MessageBoardGet(string messageBoardId)
        {
            // Single message board by id through the provider.
            return LookupDataProvider.MessageBoardGet(messageBoardId);
        }

        /// <summary>
        /// MessageBoardDelete method
        /// </summary>
        /// <param name="messageBoardId">The MessageBoard id to delete</param> 
        public static void MessageBoardDelete(string messageBoardId)
        {
            // The delete is stamped with the current user's id. No refresh follows, because no
            // message board cache is used here.
            LookupDataProvider.MessageBoardDelete(messageBoardId, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region MessageBoard Trust

        /// <summary>
        /// MessageBoardTrustSearch method
        /// </summary>
        /// <param name="messageBoardId">The message board id</param>
        /// <param name="contractId">The contract id</param>
        /// <param name="isIncluded">If included</param>
        /// <returns>Dataset</returns>
        public static DataSet MessageBoardTrustSearch(string messageBoardId, string contractId, bool? isIncluded)
        {
            // Returns a DataSet of message board and trust rows. The filters are forwarded
            // untouched.
            return LookupDataProvider.MessageBoardTrustSearch(messageBoardId, contractId, isIncluded);
        }

        /// <summary>
        /// MessageBoardTrustSave method
        /// </summary>
        /// <param name="messageBoardId">The message board id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void MessageBoardTrustSave(string messageBoardId, string trustId, bool isDeleted)
        {
            // One call per message board and trust pair, with isDeleted forwarded and stamped with
            // the current user.
            LookupDataProvider.MessageBoardTrustSave(messageBoardId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Dispensing Option

        /// <summary>
        /// DispensingOptionSearch method
        /// </summary>
        /// <param name="isActive">If active</param>
        /// <returns>DispensingOption Object</returns>
        public static Dictionary<string, DispensingOption> DispensingOptionSearch(bool? isActive)
        {
            // The active filter is forwarded to the data layer as given.
            return LookupDataProvider.DispensingOptionSearch(isActive);
        }

        /// <summary>
        /// DispensingOptionSave method
        /// </summary>
        /// <param name="dispensingOption">The DispensingOption Object</param>
        public static void DispensingOptionSave(DispensingOption dispensingOption)
        {
            try
            {
                // Dispensing options follow the same save shape, passing the current user's id.
                ResponseCode responseCode = LookupDataProvider.DispensingOptionSave(dispensingOption, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads the dispensing option cache after a successful save.
                    ListManager.RefreshDispensingOptionsList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    // Duplicate means a clash on name or shortcode according to this message. The
                    // check itself is made by the data layer.
                    throw new UserException("Unable to save. A Dispensing Option already exists on the system with the same name or shortcode");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// DispensingOptionGet method
        /// </summary>
        /// <param name="dispensingOptionId">The dispensingOption id</param>
        /// <returns>DispensingOption Object</returns>
        public static DispensingOption DispensingOptionGet(string dispensingOptionId)
        {
            // Single dispensing option by id through the provider.
            return LookupDataProvider.DispensingOptionGet(dispensingOptionId);
        }

        /// <summary>
        /// DispensingOptionDelete method
        /// </summary>
        /// <param name="dispensingOptionId">The DispensingOption id to delete</param> 
        public static void DispensingOptionDelete(string dispensingOptionId)
        {
            // A provider exception here prevents the cache reload below.
            LookupDataProvider.DispensingOptionDelete(dispensingOptionId, WebManager.CurrentLoggedUserId);

            // Reloads cached dispensing options after the delete has completed.
            ListManager.RefreshDispensingOptionsList();
        }

        #endregion

        #region Invoice Address

        /// <summary>
        /// InvoiceAddressWithNoTrustSearch method
        /// </summary>
        /// <returns>InvoiceAddress Object</returns>
        public static Dictionary<string, InvoiceAddress> InvoiceAddressWithNoTrustSearch()
        {
            // Returns invoice addresses that the data layer selects as having no trust. No
            // argument is passed.
            return LookupDataProvider.InvoiceAddressWithNoTrustSearch();
        }

        /// <summary>
        /// InvoiceAddressSearch method
        /// </summary>
        /// <param name="invoiceAddressSearch">The invoice address search</param>
        /// <returns>InvoiceAddress Object</returns>
        public static Dictionary<string, InvoiceAddress> InvoiceAddressSearch(InvoiceAddressSearch invoiceAddressSearch)
        {
            // Forwards the criteria object for invoice addresses and returns the provider's
            // dictionary.
            return LookupDataProvider.InvoiceAddressSearch(invoiceAddressSearch);
        }

        /// <summary>
        /// InvoiceAddressSave method
        /// </summary>
        /// <param name="invoiceAddressId">The invoice address id</param>
        /// <param name="trustId">The trust id</param>
        public static void InvoiceAddressSave(string invoiceAddressId, string trustId)
        {
            // Links an invoice address to a trust, stamped with the current user's id. Nothing is
            // returned or refreshed.
            LookupDataProvider.InvoiceAddressSave(invoiceAddressId, trustId, WebManager.CurrentLoggedUserId);
        }

        /// <summary>
        /// InvoiceAddressSaveForCytebexFeedAddress method
        /// </summary>
        /// <param name="invoiceAddressId">The invoice address id</param>
        /// <param name="isCytebexFeedAddress">Is the address aan cytebex feed address</param>
        public static void InvoiceAddressSaveForCytebexFeedAddress(string invoiceAddressId, bool isCytebexFeedAddress)
        {
            // Stores the feed-address flag for the given invoice address, with the current user's
            // id.
            LookupDataProvider.InvoiceAddressSaveForCytebexFeedAddress(invoiceAddressId, isCytebexFeedAddress, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region SoldTo

        /// <summary>
        /// SoldToWithNoTrustSearch method
        /// </summary>
        /// <returns>SoldTo Object</returns>
        public static Dictionary<string, SoldTo> SoldToWithNoTrustSearch()
        {
            // Returns sold-to entries that the data layer selects as having no trust.
            return LookupDataProvider.SoldToWithNoTrustSearch();
        }

        /// <summary>
        /// SoldToSearch method
        /// </summary>
        /// <param name="soldToSearch">The sold to search</param>
        /// <returns>SoldTo Object</returns>
        public static Dictionary<string, SoldTo> SoldToSearch(SoldToSearch soldToSearch)
        {
            // Forwards the sold-to criteria object and returns the provider's dictionary.
            return LookupDataProvider.SoldToSearch(soldToSearch);
        }

        /// <summary>
        /// SoldToSave method
        /// </summary>
        /// <param name="soldToId">The sold to id</param>
        /// <param name="trustId">The trust id</param>
        public static void SoldToSave(string soldToId, string trustId)
        {
            // Links a sold-to entry to a trust, stamped with the current user's id. No response
            // code is checked.
            LookupDataProvider.SoldToSave(soldToId, trustId, WebManager.CurrentLoggedUserId);
        }

        /// <summary>
        /// SoldToSaveForCytebexFeedAddress method
        /// </summary>
        /// <param name="soldToId">The sold to id</param>
        /// <param name="isCytebexFeedAddress">Is the address aan cytebex feed address</param>
        public static void SoldToSaveForCytebexFeedAddress(string soldToId, bool isCytebexFeedAddress)
        {
            // Stores the feed-address flag for a sold-to entry. This mirrors the invoice address
            // method above.
            LookupDataProvider.SoldToSaveForCytebexFeedAddress(soldToId, isCytebexFeedAddress, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Job Title

        /// <summary>
        /// JobTitleSearch method
        /// </summary>
        /// <param name="isActive">If active</param>
        /// <returns>JobTitle Object</returns>
        public static Dictionary<string, JobTitle> JobTitleSearch(bool? isActive)
        {
            // The active filter for job titles is forwarded unchanged.
            return LookupDataProvider.JobTitleSearch(isActive);
        }

        /// <summary>
        /// JobTitleSave method
        /// </summary>
        /// <param name="jobTitle">The JobTitle Object</param>
        public static void JobTitleSave(JobTitle jobTitle)
        {
            try
            {
                // Job title saves follow the same save shape with the current user's id.
                ResponseCode responseCode = LookupDataProvider.JobTitleSave(jobTitle, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads the job title cache only on Success.
                    ListManager.RefreshJobTitlesList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    // The duplicate message cites name or shortcode for job titles.
                    throw new UserException("Unable to save. A Job Title already exists on the system with the same name or shortcode");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// JobTitleGet method
        /// </summary>
        /// <param name="jobTitleId">The job title id</param>
        /// <returns>JobTitle Object</returns>
        public static JobTitle JobTitleGet(string jobTitleId)
        {
            // Single job title by id through the provider.
            return LookupDataProvider.JobTitleGet(jobTitleId);
        }

        /// <summary>
        /// JobTitleDelete method
        /// </summary>
        /// <param name="jobTitleId">The JobTitle id to delete</param> 
        public static void JobTitleDelete(string jobTitleId)
        {
            // A failed delete throws before the refresh below.
            LookupDataProvider.JobTitleDelete(jobTitleId, WebManager.CurrentLoggedUserId);

            // Reloads cached job titles after the delete.
            ListManager.RefreshJobTitlesList();
        }

        #endregion

        #region Language

        /// <summary>
        /// LanguageSearch method
        /// </summary>
        /// <param name="isActive">If active</param>
        /// <returns>Language Object</returns>
        public static Dictionary<string, Language> LanguageSearch(bool? isActive)
        {
            // The active filter for languages is forwarded unchanged.
            return LookupDataProvider.LanguageSearch(isActive);
        }

        /// <summary>
        /// LanguageSave method
        /// </summary>
        /// <param name="language">The Language Object</param>
        public static void LanguageSave(Language language)
        {
            try
            {
                // Language saves use the same save shape, passing the current user.
                ResponseCode responseCode = LookupDataProvider.LanguageSave(language, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads the language cache after Success, so language ids resolved through
                    // ListManager include the saved entry.
                    ListManager.RefreshLanguagesList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    // The language duplicate message cites name or shortcode.
                    throw new UserException("Unable to save. A Language already exists on the system with the same name or shortcode");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// LanguageGet method
        /// </summary>
        /// <param name="languageId">The language id</param>
        /// <returns>Language Object</returns>
        public static Language LanguageGet(string languageId)
        {
            // Single language by id through the provider.
            return LookupDataProvider.LanguageGet(languageId);
        }

        /// <summary>
        /// LanguageDelete method
        /// </summary>
        /// <param name="languageId">The Language id to delete</param> 
        public static void LanguageDelete(string languageId)
        {
            // A failed delete propagates and the language cache stays as it was.
            LookupDataProvider.LanguageDelete(languageId, WebManager.CurrentLoggedUserId);

            // Reloads cached languages after the delete.
            ListManager.RefreshLanguagesList();
        }

        #endregion

        #region User Guide

        /// <summary>
        /// UserGuideSearch method
        /// </summary>
        /// <param name="userGuideSearch">The user guide search</param>
        /// <returns>UserGuide Object</returns>
        public static Dictionary<string, UserGuide> UserGuideSearch(UserGuideSearch userGuideSearch)
        {
            // Forwards the user guide criteria object to the provider.
            return LookupDataProvider.UserGuideSearch(userGuideSearch);
        }

        /// <summary>
        /// UserGuideSave method
        /// </summary>
        /// <param name="userGuide">The UserGuide Object</param>
        public static void UserGuideSave(UserGuide userGuide)
        {
            try
            {
                // User guides use the same save shape, and the duplicate message names description
                // only.
                ResponseCode responseCode = LookupDataProvider.UserGuideSave(userGuide, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads only the guide list. The folder list is refreshed by the folder save
                    // and delete methods.
                    ListManager.RefreshUserGuidesList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    throw new UserException("Unable to save. A user Guide already exists on the system with the same description");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// UserGuideFolderSave method
        /// </summary>
        /// <param name="userGuideFolder">The UserGuideFolder Object</param>
        public static void UserGuideFolderSave(UserGuideFolder userGuideFolder)
        {
            try
            {
                // Folder saves use their own provider call and their own duplicate message.
                ResponseCode responseCode = LookupDataProvider.UserGuideFolderSave(userGuideFolder, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads the folder cache, not the guide cache, after a successful folder
                    // save.
                    ListManager.RefreshUserGuidesFolderList();
                }
                else if (responseCode == ResponseCode.Duplicate)
                {
                    // The folder clash is reported on description, as with guides.
                    throw new UserException("Unable to save. A user Guide folder already exists on the system with the same description");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// UserGuideGet method
        /// </summary>
        /// <param name="userGuideId">The user guide id</param>
        /// <returns>UserGuide Object</returns>
        public static UserGuide UserGuideGet(string userGuideId)
        {
            // Single user guide by id through the provider.
            return LookupDataProvider.UserGuideGet(userGuideId);
        }

        /// <summary>
        /// UserGuideDelete method
        /// </summary>
        /// <param name="userGuideId">The UserGuide id to delete</param> 
        public static void UserGuideDelete(string userGuideId)
        {
            // A failed delete throws before the guide cache reload below.
            LookupDataProvider.UserGuideDelete(userGuideId, WebManager.CurrentLoggedUserId);

            // Reloads cached user guides after the delete.
            ListManager.RefreshUserGuidesList();
        }

        /// <summary>
        /// UserGuideFolderDelete method
        /// </summary>
        /// <param name="userGuideFolderId">The UserGuideFolder id to delete</param> 
        public static void UserGuideFolderDelete(string userGuideFolderId)
        {
            // Deleting a folder is stamped with the current user's id. A failure skips the
            // refresh.
            LookupDataProvider.UserGuideFolderDelete(userGuideFolderId, WebManager.CurrentLoggedUserId);

            // Reloads only the folder cache after the folder delete.
            ListManager.RefreshUserGuidesFolderList();
        }

        /// <summary>
        /// UserGuideFolderUpdate method
        /// </summary>
        /// <param name="userGuideId">The userGuide id</param>
        /// <param name="userGuideFolderId">The UserGuideFolder id</param>
        public static void UserGuideFolderUpdate(string userGuideId, string userGuideFolderId)
        {
            // Sends the guide id and folder id together in one provider call, stamped with the
            // current user's id.
            LookupDataProvider.UserGuideFolderUpdate(userGuideId, userGuideFolderId, WebManager.CurrentLoggedUserId);

            // Both caches are reloaded, folders first and then guides, because this call involves
            // a guide id and a folder id.
            ListManager.RefreshUserGuidesFolderList();
            ListManager.RefreshUserGuidesList();
        }

        #endregion

        #region UserGuide Role

        /// <summary>
        /// UserGuideRoleSearch method
        /// </summary>
        /// <param name="userGuideId">The userGuide id</param>
        /// <param name="isIncluded">If included</param>
        /// <returns>Dataset</returns>
        public static DataSet UserGuideRoleSearch(string userGuideId, bool? isIncluded)
        {
            // Returns a DataSet of guide and role rows, with isIncluded forwarded unchanged.
            return LookupDataProvider.UserGuideRoleSearch(userGuideId, isIncluded);
        }

        /// <summary>
        /// UserGuideRoleSave method
        /// </summary>
        /// <param name="userGuideId">The userGuide id</param>
        /// <param name="roleId">The role id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void UserGuideRoleSave(string userGuideId, string roleId, bool isDeleted)
        {
            // One call per guide and role pair, with isDeleted forwarded and stamped with the
            // current user.
            LookupDataProvider.UserGuideRoleSave(userGuideId, roleId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Trust

        /// <summary>
        /// TrustSearch method
        /// </summary>
        /// <param name="trustSearch">The trust search</param>
        /// <returns>Trust Object</returns>
        public static Dictionary<string, Trust> TrustSearch(TrustSearch trustSearch)
        {
            // Forwards the trust criteria object to the provider. The cached TrustList is not read
            // here.
            return LookupDataProvider.TrustSearch(trustSearch);
        }

        /// <summary>
        /// TrustGet method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Trust Object</returns>
        public static Trust TrustGet(string trustId)
        {
            // Single trust by id from the provider rather than from ListManager.TrustList.
            return LookupDataProvider.TrustGet(trustId);
        }

        /// <summary>
        /// TrustSave method
        /// </summary>
        /// <param name="trust">The Trust Object</param>
        public static void TrustSave(Trust trust)
        {
            try
            {
                // Trust saves map no Duplicate code, so anything other than Success raises an
                // ApplicationException that is processed below.
                ResponseCode responseCode = LookupDataProvider.TrustSave(trust, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads ListManager's trust list, which FeedbackSave later reads for trust
                    // names.
                    ListManager.RefreshTrustsList();
                }
                else
                {
                    // The only failure branch for trusts. A user never sees a specific message
                    // from this method.
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region Trust ANA

        /// <summary>
        /// TrustANASave method
        /// </summary>
        /// <param name="anaId">The ANA id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustANASave(string anaId, string trustId, bool isDeleted)
        {
            // One call per ANA and trust pair, with isDeleted forwarded and the current user's id.
            LookupDataProvider.TrustANASave(anaId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        /// <summary>
        /// TrustANASearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <param name="isIncluded">If included</param>
        /// <returns>ANA Object</returns>
        public static Dictionary<string, ANA> TrustANASearch(string trustId, bool? isIncluded)
        {
            // Returns the ANA entries linked to a trust as a typed dictionary, with the isIncluded
            // filter forwarded.
            return LookupDataProvider.TrustANASearch(trustId, isIncluded);
        }

        /// <summary>
        /// TrustAvailableANASearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableANASearch(string trustId)
        {
            // Returns a DataSet of ANA rows available for the trust. The selection rules are in
            // the data layer.
            return LookupDataProvider.TrustAvailableANASearch(trustId);
        }
        #endregion

        #region Trust Delivery Option

        /// <summary>
        /// TrustAvailableDeliveryOptionSearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableDeliveryOptionSearch(string trustId)
        {
            // Each "available" search for a trust returns a DataSet from the data layer, and the
            // paired save adds or removes one item per call using the isDeleted flag.
            return LookupDataProvider.TrustAvailableDeliveryOptionSearch(trustId);
        }

        /// <summary>
        /// TrustDeliveryOptionSave method
        /// </summary>
        /// <param name="deliveryOptionId">The delivery option id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustDeliveryOptionSave(string deliveryOptionId, string trustId, bool isDeleted)
        {
            // Forwards the delivery option and trust pair with isDeleted and the current user. No
            // response code is returned.
            LookupDataProvider.TrustDeliveryOptionSave(deliveryOptionId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }
        #endregion

        #region Trust Referring Health Board

        /// <summary>
        /// TrustAvailableReferringHealthBoardSearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableReferringHealthBoardSearch(string trustId)
        {
            // DataSet of referring health boards available for the trust.
            return LookupDataProvider.TrustAvailableReferringHealthBoardSearch(trustId);
        }

        /// <summary>
        /// TrustReferringHealthBoardSave method
        /// </summary>
        /// <param name="referringHealthBoardId">The referring health board id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustReferringHealthBoardSave(string referringHealthBoardId, string trustId, bool isDeleted)
        {
            // One call per referring health board and trust pair, stamped with the current user.
            LookupDataProvider.TrustReferringHealthBoardSave(referringHealthBoardId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }
        #endregion

        #region Trust Clinical Team

        /// <summary>
        /// TrustAvailableClinicalTeamSearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableClinicalTeamSearch(string trustId)
        {
            // DataSet of clinical teams available for the trust.
            return LookupDataProvider.TrustAvailableClinicalTeamSearch(trustId);
        }

        /// <summary>
        /// TrustClinicalTeamSave method
        /// </summary>
        /// <param name="clinicalTeamId">The clinical team id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustClinicalTeamSave(string clinicalTeamId, string trustId, bool isDeleted)
        {
            // One call per clinical team and trust pair, with isDeleted forwarded.
            LookupDataProvider.TrustClinicalTeamSave(clinicalTeamId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }
        #endregion

        #region Trust Patient Area

        /// <summary>
        /// TrustAvailablePatientAreaSearch method
        /// </summary>
        /// <param name="trustId">The trust-id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailablePatientAreaSearch(string trustId)
        {
            // DataSet of patient areas available for the trust.
            return LookupDataProvider.TrustAvailablePatientAreaSearch(trustId);
        }

        /// <summary>
        /// TrustPatientAreaSave method
        /// </summary>
        /// <param name="patientAreaId">The patient area id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustPatientAreaSave(string patientAreaId, string trustId, bool isDeleted)
        {
            // One call per patient area and trust pair, stamped with the current user.
            LookupDataProvider.TrustPatientAreaSave(patientAreaId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Trust Tube Type

        /// <summary>
        /// TrustAvailableTubeTypeSearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableTubeTypeSearch(string trustId)
        {
            // DataSet of tube types available for the trust.
            return LookupDataProvider.TrustAvailableTubeTypeSearch(trustId);
        }

        /// <summary>
        /// TrustTubeTypeSave method
        /// </summary>
        /// <param name="tubeTypeId">The tube type id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustTubeTypeSave(string tubeTypeId, string trustId, bool isDeleted)
        {
            // One call per tube type and trust pair, with isDeleted forwarded.
            LookupDataProvider.TrustTubeTypeSave(tubeTypeId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Trust FeedAdmin

        /// <summary>
        /// TrustAvailableFeedAdminSearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableFeedAdminSearch(string trustId)
        {
            // DataSet of feed administration entries available for the trust.
            return LookupDataProvider.TrustAvailableFeedAdminSearch(trustId);
        }

        /// <summary>
        /// TrustFeedAdminSave method
        /// </summary>
        /// <param name="feedAdminId">The feed admin id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustFeedAdminSave(string feedAdminId, string trustId, bool isDeleted)
        {
            // One call per feed administration and trust pair, stamped with the current user.
            LookupDataProvider.TrustFeedAdminSave(feedAdminId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Trust ReasonStopping

        /// <summary>
        /// TrustAvailableReasonStoppingSearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableReasonStoppingSearch(string trustId)
        {
            // DataSet of stopping reasons available for the trust.
            return LookupDataProvider.TrustAvailableReasonStoppingSearch(trustId);
        }

        /// <summary>
        /// TrustReasonStoppingSave method
        /// </summary>
        /// <param name="reasonStoppingId">The reason stopping id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustReasonStoppingSave(string reasonStoppingId, string trustId, bool isDeleted)
        {
            // One call per stopping reason and trust pair, with isDeleted forwarded.
            LookupDataProvider.TrustReasonStoppingSave(reasonStoppingId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Trust DiagnosisCategory

        /// <summary>
        /// TrustAvailableDiaCategorySearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableDiaCategorySearch(string trustId)
        {
            // DataSet of diagnosis categories available for the trust.
            return LookupDataProvider.TrustAvailableDiaCategorySearch(trustId);
        }

        /// <summary>
        /// TrustDiagnosisCategorySave method
        /// </summary>
        /// <param name="diagnosisCategoryId">The diagnosis category id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustDiagnosisCategorySave(string diagnosisCategoryId, string trustId, bool isDeleted)
        {
            // One call per diagnosis category and trust pair, stamped with the current user.
            LookupDataProvider.TrustDiagnosisCategorySave(diagnosisCategoryId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Trust ACBSIndicator

        /// <summary>
        /// TrustAvailableACBSIndicatorSearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableACBSIndicatorSearch(string trustId)
        {
            // DataSet of ACBS indicators available for the trust.
            return LookupDataProvider.TrustAvailableACBSIndicatorSearch(trustId);
        }

        /// <summary>
        /// TrustACBSIndicatorSave method
        /// </summary>
        /// <param name="acbsIndicatorId">The acbs indicator id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustACBSIndicatorSave(string acbsIndicatorId, string trustId, bool isDeleted)
        {
            // One call per ACBS indicator and trust pair, with isDeleted forwarded.
            LookupDataProvider.TrustACBSIndicatorSave(acbsIndicatorId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Trust OutcomeStatus

        /// <summary>
        /// TrustAvailableOutStatusSearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableOutStatusSearch(string trustId)
        {
            // DataSet of outcome statuses available for the trust.
            return LookupDataProvider.TrustAvailableOutStatusSearch(trustId);
        }

        /// <summary>
        /// TrustOutcomeStatusSave method
        /// </summary>
        /// <param name="outcomeStatusId">The outcome status id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustOutcomeStatusSave(string outcomeStatusId, string trustId, bool isDeleted)
        {
            // One call per outcome status and trust pair, stamped with the current user.
            LookupDataProvider.TrustOutcomeStatusSave(outcomeStatusId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Trust LocationSeen

        /// <summary>
        /// TrustAvailableLocationSeenSearch method
        /// </summary>
        /// <param name="trustId">The trust id</param>
        /// <returns>Dataset</returns>
        public static DataSet TrustAvailableLocationSeenSearch(string trustId)
        {
            // DataSet of location-seen entries available for the trust.
            return LookupDataProvider.TrustAvailableLocationSeenSearch(trustId);
        }

        /// <summary>
        /// TrustLocationSeenSave method
        /// </summary>
        /// <param name="locationSeenId">The location seen id</param>
        /// <param name="trustId">The trust id</param>
        /// <param name="isDeleted">If deleted</param>
        public static void TrustLocationSeenSave(string locationSeenId, string trustId, bool isDeleted)
        {
            // One call per location-seen and trust pair, with isDeleted forwarded.
            LookupDataProvider.TrustLocationSeenSave(locationSeenId, trustId, isDeleted, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region ReferringHealthBoard

        /// <summary>
        /// ReferringHealthBoardMasterListByTrust method
        /// </summary>
        /// <param name="trustId">trust Id</param>
        /// <returns>ReferringHealthBoardMasterOutput Object</returns>
        public static ReferringHealthBoardMasterOutput ReferringHealthBoardMasterListByTrust(string trustId)
        {
            // Returns the provider's master output object for the trust unchanged.
            return LookupDataProvider.ReferringHealthBoardMasterListByTrust(trustId);
        }

        /// <summary>
        /// ReferringHealthBoardSearch method
        /// </summary>
        /// <param name="refHealthBoardId">The refhealthboard id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>ReferringHealthBoard Object</returns>
        public static Dictionary<string, ReferringHealthBoard> ReferringHealthBoardSearch(string refHealthBoardId, bool? isDeleted)
        {
            // Both the id and the isDeleted filter are forwarded. A null id is passed as is, and
            // the data layer decides what it matches.
            return LookupDataProvider.ReferringHealthBoardSearch(refHealthBoardId, isDeleted);
        }

        /// <summary>
        /// ReferringHealthBoardGet method
        /// </summary>
        /// <param name="refHealthBoardId">The refhealthboard id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>ReferringHealthBoard Object</returns>
        public static ReferringHealthBoard ReferringHealthBoardGet(string refHealthBoardId, bool? isDeleted)
        {
            // Runs the filtered search, then keeps the entry whose id equals the argument using
            // ordinal, case-sensitive string equality. FirstOrDefault gives null when nothing
            // matches, for example when the id is excluded by the isDeleted filter.
            return LookupDataProvider.ReferringHealthBoardSearch(refHealthBoardId, isDeleted).Values.Where(x => x.ReferringHealthBoardId == refHealthBoardId).FirstOrDefault();
        }

        /// <summary>
        /// ReferringHealthBoardSave method
        /// </summary>
        /// <param name="referringHealthBoard">The ReferringHealthBoard Object</param>
        public static void ReferringHealthBoardSave(ReferringHealthBoard referringHealthBoard)
        {
            try
            {
                // This save is stamped with the current user. Its result is checked in inverted
                // form below.
                ResponseCode responseCode = LookupDataProvider.ReferringHealthBoardSave(referringHealthBoard, WebManager.CurrentLoggedUserId);

                // Success falls straight through with no cache refresh. Only non-Success codes are
                // examined: Duplicate becomes a UserException and any other code an
                // ApplicationException.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // The clash is described as the same name. The user sees this text without
                        // ExceptionHandler processing.
                        throw new UserException("Unable to save. A Referring Health Board already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        #endregion

        #region ClinicalTeam

        /// <summary>
        /// ClinicalTeamSearch method
        /// </summary>
        /// <param name="clinicalTeamId">The ClinicalTeam id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>ClinicalTeam Object</returns>
        public static Dictionary<string, ClinicalTeam> ClinicalTeamSearch(string clinicalTeamId, bool? isDeleted)
        {
            // Forwards the id and isDeleted filters for clinical teams.
            return LookupDataProvider.ClinicalTeamSearch(clinicalTeamId, isDeleted);
        }

        /// <summary>
        /// ClinicalTeamGet method
        /// </summary>
        /// <param name="clinicalTeamId">The ClinicalTeam id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>ClinicalTeam Object</returns>
        public static ClinicalTeam ClinicalTeamGet(string clinicalTeamId, bool? isDeleted)
        {
            // Filters the search result again by exact id. The result is null when the search
            // returns no entry with that id.
            return LookupDataProvider.ClinicalTeamSearch(clinicalTeamId, isDeleted).Values.Where(x => x.ClinicalTeamId == clinicalTeamId).FirstOrDefault();
        }

        /// <summary>
        /// ClinicalTeamSave method
        /// </summary>
        /// <param name="clinicalTeam">The ClinicalTeam Object</param>
        public static void ClinicalTeamSave(ClinicalTeam clinicalTeam)
        {
            try
            {
                ResponseCode responseCode = LookupDataProvider.ClinicalTeamSave(clinicalTeam, WebManager.CurrentLoggedUserId);

                // Inverted check as in ReferringHealthBoardSave: nothing is refreshed on Success.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // Duplicate clinical teams are reported by name.
                        throw new UserException("Unable to save. A Clinical Team already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region PatientArea

        /// <summary>
        /// PatientAreaSearch method
        /// </summary>
        /// <param name="patientAreaId">The patient Area id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>PatientArea Object</returns>
        public static Dictionary<string, PatientArea> PatientAreaSearch(string patientAreaId, bool? isDeleted)
        {
            // Forwards the id and isDeleted filters for patient areas.
            return LookupDataProvider.PatientAreaSearch(patientAreaId, isDeleted);
        }

        /// <summary>
        /// PatientAreaGet method
        /// </summary>
        /// <param name="patientAreaId">The patient area id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>PatientArea Object</returns>
        public static PatientArea PatientAreaGet(string patientAreaId, bool? isDeleted)
        {
            // Gives the single matching patient area, or null, after an exact ordinal id
            // comparison on the search result.
            return LookupDataProvider.PatientAreaSearch(patientAreaId, isDeleted).Values.Where(x => x.PatientAreaId == patientAreaId).FirstOrDefault();
        }

        /// <summary>
        /// PatientAreaSave method
        /// </summary>
        /// <param name="patientArea">The PatientArea Object</param>
        public static void PatientAreaSave(PatientArea patientArea)
        {
            try
            {
                ResponseCode responseCode = LookupDataProvider.PatientAreaSave(patientArea, WebManager.CurrentLoggedUserId);

                // Patient area saves refresh no cache. Only the failure codes are mapped.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // Duplicate patient areas are reported by name.
                        throw new UserException("Unable to save. A Patient Area already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region TubeType

        /// <summary>
        /// TubeTypeSearch method
        /// </summary>
        /// <param name="tubeTypeId">The tubeType id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>TubeType Object</returns>
        public static Dictionary<string, TubeType> TubeTypeSearch(string tubeTypeId, bool? isDeleted)
        {
            // Forwards the id and isDeleted filters for tube types.
            return LookupDataProvider.TubeTypeSearch(tubeTypeId, isDeleted);
        }

        /// <summary>
        /// TubeTypeGet method
        /// </summary>
        /// <param name="tubeTypeId">The Tube Type id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>TubeType Object</returns>
        public static TubeType TubeTypeGet(string tubeTypeId, bool? isDeleted)
        {
            // Picks the tube type with exactly this id from the search result, or null if there is
            // none.
            return LookupDataProvider.TubeTypeSearch(tubeTypeId, isDeleted).Values.Where(x => x.TubeTypeId == tubeTypeId).FirstOrDefault();
        }

        /// <summary>
        /// TubeTypeSave method
        /// </summary>
        /// <param name="tubeType">The TubeType Object</param>
        public static void TubeTypeSave(TubeType tubeType)
        {
            try
            {
                ResponseCode responseCode = LookupDataProvider.TubeTypeSave(tubeType, WebManager.CurrentLoggedUserId);

                // Only failure codes are handled for tube types, and Success leaves without
                // further work.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // Duplicate tube types are reported by name.
                        throw new UserException("Unable to save. A Tube Type already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region Feed Administration

        /// <summary>
        /// FeedAdministrationSearch method
        /// </summary>
        /// <param name="feedAdminId">The feed admin id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>FeedAdministration Object</returns>
        public static Dictionary<string, FeedAdministration> FeedAdministrationSearch(string feedAdminId, bool? isDeleted)
        {
            // Forwards the id and isDeleted filters for feed administration entries.
            return LookupDataProvider.FeedAdministrationSearch(feedAdminId, isDeleted);
        }

        /// <summary>
        /// FeedAdministrationGet method
        /// </summary>
        /// <param name="feedAdminId">The feed admin id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>FeedAdministration Object</returns>
        public static FeedAdministration FeedAdministrationGet(string feedAdminId, bool? isDeleted)
        {
            // Picks the entry whose FeedAdministrationId equals the argument, or null if there is
            // none.
            return LookupDataProvider.FeedAdministrationSearch(feedAdminId, isDeleted).Values.Where(x => x.FeedAdministrationId == feedAdminId).FirstOrDefault();
        }

        /// <summary>
        /// FeedAdministrationSave method
        /// </summary>
        /// <param name="feedAdministration">The FeedAdministration Object</param>
        public static void FeedAdministrationSave(FeedAdministration feedAdministration)
        {
            try
            {
                ResponseCode responseCode = LookupDataProvider.FeedAdministrationSave(feedAdministration, WebManager.CurrentLoggedUserId);

                // As with the other types, Success ends the method with no cache refresh.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // Duplicate feed administration entries are reported by name.
                        throw new UserException("Unable to save. A Feed Administration already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region Reason for Stopping

        /// <summary>
        /// ReasonForStoppingSearch method
        /// </summary>
        /// <param name="reasonStoppingId">The reason stopping id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>ReasonForStopping Object</returns>
        public static Dictionary<string, ReasonForStopping> ReasonForStoppingSearch(string reasonStoppingId, bool? isDeleted)
        {
            // Forwards the id and isDeleted filters for stopping reasons.
            return LookupDataProvider.ReasonForStoppingSearch(reasonStoppingId, isDeleted);
        }

        /// <summary>
        /// ReasonForStoppingGet method
        /// </summary>
        /// <param name="reasonStoppingId">The reason stopping id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>ReasonForStopping Object</returns>
        public static ReasonForStopping ReasonForStoppingGet(string reasonStoppingId, bool? isDeleted)
        {
            // Filters the search result to the exact id. The result is null when nothing matches.
            return LookupDataProvider.ReasonForStoppingSearch(reasonStoppingId, isDeleted).Values.Where(x => x.ReasonForStoppingId == reasonStoppingId).FirstOrDefault();
        }

        /// <summary>
        /// ReasonForStoppingSave method
        /// </summary>
        /// <param name="reasonForStopping">The ReasonForStopping Object</param>
        public static void ReasonForStoppingSave(ReasonForStopping reasonForStopping)
        {
            try
            {
                ResponseCode responseCode = LookupDataProvider.ReasonForStoppingSave(reasonForStopping, WebManager.CurrentLoggedUserId);

                // Only Duplicate is mapped to a user message. Every other failure code is
                // processed as an ApplicationException.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // Duplicate stopping reasons are reported by name.
                        throw new UserException("Unable to save. A Reason for Stopping already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region Diagnosis Category

        /// <summary>
        /// DiagnosisCategorySearch method
        /// </summary>
        /// <param name="diaCategoryId">The diagnosis category id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>DiagnosisCategory Object</returns>
        public static Dictionary<string, DiagnosisCategory> DiagnosisCategorySearch(string diaCategoryId, bool? isDeleted)
        {
            // Forwards the id and isDeleted filters for diagnosis categories.
            return LookupDataProvider.DiagnosisCategorySearch(diaCategoryId, isDeleted);
        }

        /// <summary>
        /// DiagnosisCategoryGet method
        /// </summary>
        /// <param name="diaCategoryId">The diagnosis category id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>DiagnosisCategory Object</returns>
        public static DiagnosisCategory DiagnosisCategoryGet(string diaCategoryId, bool? isDeleted)
        {
            // Picks the category with exactly this id from the search result, or null if there is
            // none.
            return LookupDataProvider.DiagnosisCategorySearch(diaCategoryId, isDeleted).Values.Where(x => x.DiagnosisCategoryId == diaCategoryId).FirstOrDefault();
        }

        /// <summary>
        /// DiagnosisCategorySave method
        /// </summary>
        /// <param name="diagnosisCategory">The DiagnosisCategory Object</param>
        public static void DiagnosisCategorySave(DiagnosisCategory diagnosisCategory)
        {
            try
            {
                ResponseCode responseCode = LookupDataProvider.DiagnosisCategorySave(diagnosisCategory, WebManager.CurrentLoggedUserId);

                // The inverted check leaves Success without a refresh.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // Duplicate diagnosis categories are reported by name.
                        throw new UserException("Unable to save. A Diagnosis Category already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region ACBS Indicator

        /// <summary>
        /// ACBSIndicatorSearch method
        /// </summary>
        /// <param name="acbsIndicatorId">The acbs indicator id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>ACBSIndicator Object</returns>
        public static Dictionary<string, ACBSIndicator> ACBSIndicatorSearch(string acbsIndicatorId, bool? isDeleted)
        {
            // Forwards the id and isDeleted filters for ACBS indicators.
            return LookupDataProvider.ACBSIndicatorSearch(acbsIndicatorId, isDeleted);
        }

        /// <summary>
        /// ACBSIndicatorGet method
        /// </summary>
        /// <param name="acbsIndicatorId">The acbs indicator id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>ACBSIndicator Object</returns>
        public static ACBSIndicator ACBSIndicatorGet(string acbsIndicatorId, bool? isDeleted)
        {
            // Filters the search result to the exact indicator id, or returns null if there is
            // none.
            return LookupDataProvider.ACBSIndicatorSearch(acbsIndicatorId, isDeleted).Values.Where(x => x.ACBSIndicatorId == acbsIndicatorId).FirstOrDefault();
        }

        /// <summary>
        /// ACBSIndicatorSave method
        /// </summary>
        /// <param name="acbsIndicator">The ACBSIndicator Object</param>
        public static void ACBSIndicatorSave(ACBSIndicator acbsIndicator)
        {
            try
            {
                ResponseCode responseCode = LookupDataProvider.ACBSIndicatorSave(acbsIndicator, WebManager.CurrentLoggedUserId);

                // Only failure codes are examined, with the same mapping as the other types.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // Duplicate indicators are reported by name.
                        throw new UserException("Unable to save. A ACBS Indicator already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region Outcome Status

        /// <summary>
        /// OutcomeStatusSearch method
        /// </summary>
        /// <param name="outcomeStatusId">The outcome status id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>CommunityPrescribingOutcomeStatus Object</returns>
        public static Dictionary<string, CommunityPrescribingOutcomeStatus> OutcomeStatusSearch(string outcomeStatusId, bool? isDeleted)
        {
            // Forwards the id and isDeleted filters for outcome statuses.
            return LookupDataProvider.OutcomeStatusSearch(outcomeStatusId, isDeleted);
        }

        /// <summary>
        /// OutcomeStatusGet method
        /// </summary>
        /// <param name="outcomeStatusId">The outcome status id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>CommunityPrescribingOutcomeStatus Object</returns>
        public static CommunityPrescribingOutcomeStatus OutcomeStatusGet(string outcomeStatusId, bool? isDeleted)
        {
            // Picks the outcome status with exactly this id, or returns null if there is none.
            return LookupDataProvider.OutcomeStatusSearch(outcomeStatusId, isDeleted).Values.Where(x => x.OutcomeStatusId == outcomeStatusId).FirstOrDefault();
        }

        /// <summary>
        /// OutcomeStatusSave method
        /// </summary>
        /// <param name="outcomeStatus">The CommunityPrescribingOutcomeStatus Object</param>
        public static void OutcomeStatusSave(CommunityPrescribingOutcomeStatus outcomeStatus)
        {
            try
            {
                ResponseCode responseCode = LookupDataProvider.OutcomeStatusSave(outcomeStatus, WebManager.CurrentLoggedUserId);

                // Success falls through, and failure codes map as in the other saves.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // Duplicate outcome statuses are reported by name.
                        throw new UserException("Unable to save. A Outcome Status already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region Location Seen

        /// <summary>
        /// LocationSeenSearch method
        /// </summary>
        /// <param name="locationSeenId">The location id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>CommunityPrescribingLocationSeen Object</returns>
        public static Dictionary<string, CommunityPrescribingLocationSeen> LocationSeenSearch(string locationSeenId, bool? isDeleted)
        {
            // Forwards the id and isDeleted filters for location-seen entries.
            return LookupDataProvider.LocationSeenSearch(locationSeenId, isDeleted);
        }

        /// <summary>
        /// LocationSeenGet method
        /// </summary>
        /// <param name="locationSeenId">The location seen id</param>
        /// <param name="isDeleted">If deleted</param>
        /// <returns>CommunityPrescribingLocationSeen Object</returns>
        public static CommunityPrescribingLocationSeen LocationSeenGet(string locationSeenId, bool? isDeleted)
        {
            // Filters the search result to the exact id, or returns null if there is none.
            return LookupDataProvider.LocationSeenSearch(locationSeenId, isDeleted).Values.Where(x => x.LocationSeenId == locationSeenId).FirstOrDefault();
        }

        /// <summary>
        /// LocationSeenSave method
        /// </summary>
        /// <param name="locationSeen">The CommunityPrescribingLocationSeen Object</param>
        public static void LocationSeenSave(CommunityPrescribingLocationSeen locationSeen)
        {
            try
            {
                ResponseCode responseCode = LookupDataProvider.LocationSeenSave(locationSeen, WebManager.CurrentLoggedUserId);

                // Same inverted check, with no refresh after Success.
                if (responseCode != ResponseCode.Success)
                {
                    if (responseCode == ResponseCode.Duplicate)
                    {
                        // Duplicate location-seen entries are reported by name.
                        throw new UserException("Unable to save. A Location Seen already exists on the system with the same name");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region MigrationTask

        /// <summary>
        /// MigrationTaskAuditSearch method
        /// </summary>
        /// <param name="migrationTaskId">The migration task id</param>
        /// <returns>Dataset</returns>
        public static DataSet MigrationTaskAuditSearch(string migrationTaskId)
        {
            // Returns the audit rows for one migration task as a DataSet.
            return LookupDataProvider.MigrationTaskAuditSearch(migrationTaskId);
        }

        /// <summary>
        /// MigrationTaskSearch method
        /// </summary>
        /// <param name="migrationTaskSearch">The migration task search</param>
        /// <returns>MigrationTask Object</returns>
        public static Dictionary<string, MigrationTask> MigrationTaskSearch(MigrationTaskSearch migrationTaskSearch)
        {
            // Forwards the migration task criteria object to the provider.
            return LookupDataProvider.MigrationTaskSearch(migrationTaskSearch);
        }

        /// <summary>
        /// MigrationTaskCreate method
        /// </summary>
        /// <param name="migrationTask">The migrationTask Object</param>
        public static void MigrationTaskCreate(MigrationTask migrationTask)
        {
            try
            {
                // Creating a task is stamped with the current user. Its result is checked against
                // a task-specific duplicate code.
                ResponseCode responseCode = LookupDataProvider.MigrationTaskCreate(migrationTask, WebManager.CurrentLoggedUserId);

                if (responseCode != ResponseCode.Success)
                {
                    // Only DuplicateMigrationTask is mapped to a user message. A plain Duplicate
                    // code, or any other code, falls to the ApplicationException branch.
                    if (responseCode == ResponseCode.DuplicateMigrationTask)
                    {
                        // The message ties the clash to a pending task for the same trust.
                        throw new UserException("Unable to save. A pending migration task exists for the trust you have selected.");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// MigrationTaskPatientSave method
        /// </summary>
        /// <param name="migrationTaskPatient">The MigrationTaskPatient Object</param>
        /// <param name="loggedUserId">The logged in user id</param>
        public static void MigrationTaskPatientSave(MigrationTaskPatient migrationTaskPatient, string loggedUserId)
        {
            try
            {
                // Takes the user id from the caller. MigrationTaskProcess calls this inside each
                // patient's transaction scope and passes its own loggedUserId.
                ResponseCode responseCode = LookupDataProvider.MigrationTaskPatientSave(migrationTaskPatient, loggedUserId);

                if (responseCode != ResponseCode.Success)
                {
                    // There is no user-facing branch. Any code other than Success raises an
                    // ApplicationException, which inside MigrationTaskProcess rolls that patient
                    // back and fails the task.
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// MigrationTaskPatientSearch method
        /// </summary>
        /// <param name="migrationTaskId">The migration task id</param>
        /// <returns>MigrationTaskPatient Object</returns>
        public static Dictionary<string, MigrationTaskPatient> MigrationTaskPatientSearch(string migrationTaskId)
        {
            // Returns the task's patient entries keyed by string. MigrationTaskProcess calls the
            // provider directly for the same data.
            return LookupDataProvider.MigrationTaskPatientSearch(migrationTaskId);
        }

        /// <summary>
        /// MigrationTaskCancel method
        /// </summary>
        /// <param name="migrationTaskId">The migration task id</param> 
        public static void MigrationTaskCancel(string migrationTaskId)
        {
            try
            {
                // Cancelling is stamped with the current web user, unlike the process and complete
                // paths, which take a user id argument.
                ResponseCode responseCode = LookupDataProvider.MigrationTaskCancel(migrationTaskId, WebManager.CurrentLoggedUserId);

                if (responseCode != ResponseCode.Success)
                {
                    // MigrationTaskCancelFailed is the one code mapped to a user message here.
                    // Every other failure code is processed as an ApplicationException.
                    if (responseCode == ResponseCode.MigrationTaskCancelFailed)
                    {
                        throw new UserException("The system was unable to cancel the migration task.");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// MigrationTaskComplete method
        /// </summary>
        /// <param name="migrationTaskId">The migration task id</param>  
        /// <param name="loggedUserId">The logged in user id</param>
        public static void MigrationTaskComplete(string migrationTaskId, string loggedUserId)
        {
            try
            {
                // Called by MigrationTaskProcess after the last patient. A non-Success code
                // throws, and that method's catch then records MigrationTaskFail even though every
                // patient has already been committed.
                ResponseCode responseCode = LookupDataProvider.MigrationTaskComplete(migrationTaskId, loggedUserId);

                if (responseCode != ResponseCode.Success)
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// MigrationTaskSchedule method
        /// </summary>
        /// <param name="migrationTaskId">The migration task id</param> 
        public static void MigrationTaskSchedule(string migrationTaskId)
        {
            try
            {
                // Scheduling is stamped with the current web user. Any non-Success code becomes an
                // ApplicationException.
                ResponseCode responseCode = LookupDataProvider.MigrationTaskSchedule(migrationTaskId, WebManager.CurrentLoggedUserId);

                if (responseCode != ResponseCode.Success)
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// MigrationTaskGet method
        /// </summary>
        /// <param name="migrationTaskId">The migration task id</param>
        /// <returns>MigrationTask Object</returns>
        public static MigrationTask MigrationTaskGet(string migrationTaskId)
        {
            // Single migration task by id from the provider.
            return LookupDataProvider.MigrationTaskGet(migrationTaskId);
        }

        /// <summary>
        /// MigrationTaskProcess method
        /// </summary>
        /// <param name="migrationTaskId">The migration task id</param> 
        /// <param name="loggedUserId">The logged in user id</param>
        public static void MigrationTaskProcess(string migrationTaskId, string loggedUserId)
        {
            // Runs the whole migration for one task: validate the task, load its patient list,
            // read patient and product rows from the CRM, and then, for each CRM row, build and
            // save a Patient with products, submit and accept it, and mark it migrated inside its
            // own TransactionScope.
            try
            {
                // Loaded directly from the provider, so the status check below sees the stored
                // status and not a cached copy.
                MigrationTask migrationTask = LookupDataProvider.MigrationTaskGet(migrationTaskId);

                if (migrationTask == null)
                {
                    // A missing task is reported as a UserException before any data is read from
                    // the CRM or written.
                    throw new UserException("The migration task could not be loaded from the database");
                }

                // The order of the conditions matters: the null-or-empty test and ContainsKey run
                // before the indexer, so an unknown status id is rejected instead of throwing
                // KeyNotFoundException. Only the shortcodes AWAITINGPROCESS and NEW pass, and any
                // other status stops the run.
                if (string.IsNullOrEmpty(migrationTask.MigrationTaskStatusId) ||
                    !ListManager.MigrationTaskStatusList.ContainsKey(migrationTask.MigrationTaskStatusId) ||
                    !(ListManager.MigrationTaskStatusList[migrationTask.MigrationTaskStatusId].MigrationTaskStatusShortcode == "AWAITINGPROCESS"
                      || ListManager.MigrationTaskStatusList[migrationTask.MigrationTaskStatusId].MigrationTaskStatusShortcode == "NEW"))
                {
                    throw new UserException("The migration task is not in a valid state.");
                }

                // The task's patient entries drive both CRM queries and the later match from each
                // CRM row back to its task entry.
                Dictionary<string, MigrationTaskPatient> migrationTaskPatients = LookupDataProvider.MigrationTaskPatientSearch(migrationTaskId);

                // Stops with a user message before any CRM query when the task lists no patients.
                if (migrationTaskPatients.Count == 0)
                {
                    throw new UserException("No valid patients found to migrate for this task");
                }

                // Loads every user with the HCP role in the task's trust once, so the row loop can
                // map CRM dietitian references to user ids in memory. FirstOrDefault is
                // dereferenced directly, so RoleList must hold a role whose shortcode equals the
                // name of Role.HCP.
                List<User> hcps = UserManagement.UserSearch(new UserSearch { TrustId = migrationTask.TrustId, RoleId = ListManager.RoleList.Values.Where(p => p.RoleShortcode == Common.Enumeration.Role.HCP.ToString()).FirstOrDefault().RoleId });

                // Builds one CRM select covering every listed contact. The row loop reads these
                // columns by name, so renaming a column here breaks the matching patientRow
                // lookup.
                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append(" Select ContactId, asp_nopatientconsent,asp_alertreason,  asp_referringhospitalid,  asp_consentobtained, asp_consenttype,Asp_nhsnumber,");
                sbQuery.Append(" Asp_title, FirstName, LastName, BirthDate, asp_paedeatricoradult, GenderCode, ");
                sbQuery.Append(" Contact.address1_line1, Contact.address1_line2, Contact.address1_line3,Contact.address1_city, Contact.asp_postcodeouter, Contact.asp_postcodeinner, Contact.asp_country, ");
                sbQuery.Append(" asp_contactcarer, Contact.telephone1, Contact.telephone2, asp_relationshiptocontact, Contact.Preferredcontactmethodcode, asp_preferredcontactlanguage, asp_gpnameid, asp_gpsurgeryid,");
                sbQuery.Append(" asp_dateofdischarge, asp_dieticiancompletingformid , asp_referringdietitianid ,mobilephone, asp_deliveryinstructions, ");
                sbQuery.Append(" asp_communitydietitianid, parentcustomerid,EmailAddress1, asp_gpnameid , asp_patientconsentstoemail, asp_patientconsentstosms, ");
                sbQuery.Append(" cts_ancillariessoldtoid, cts_plasticssoldtoid, cts_feedsoldtoid, asp_preferredcontactlanguage, ");
                sbQuery.Append(" asp_dispensingoption, asp_confbudgetholder,  asp_patientstatus, asp_daysplasticstto,  ");
                sbQuery.Append(" Contact.asp_anaid,asp_customerordernumber,asp_customerordernumber2,asp_customerordernumber3, asp_daysfeedtto,asp_scheduledelivery, asp_dispensingoption, asp_gpcontactedcheckbox ");
                // The fixed numeric filters on asp_type, DeletionStateCode and StateCode restrict
                // which contacts are read. A contact that fails them is simply absent from the
                // result.
                sbQuery.Append(" From Contact Where Contact.asp_type=1   AND Contact.DeletionStateCode = 0 AND Contact.StateCode=0 ");
                // Only contacts whose asp_ismigrated is 0 or null are read. A task patient whose
                // contact fails this or the status filters below produces no row and is never
                // visited by the loop.
                sbQuery.Append(" AND (asp_ismigrated = 0 OR asp_ismigrated is null) ");
                sbQuery.Append(" AND asp_patientstatus in (1,3) and asp_eregpatientstatus in (1,6) ");
                // Opens the IN list that receives the quoted CRM references built next.
                sbQuery.Append(" AND ContactId in ( ");
                // Collects one quoted SQL literal per task patient, for use in both the patient
                // and product queries.
                List<string> patientCrmReferences = new List<string>();

                foreach (MigrationTaskPatient migrationTaskPatient in migrationTaskPatients.Values)
                {
                    // A null reference becomes an empty literal, and each single quote is doubled
                    // so it stays inside the literal. For example, the reference ab'c becomes
                    // 'ab''c'.
                    patientCrmReferences.Add("'" + (migrationTaskPatient.PatientCrmReference ?? "").Replace("'", "''") + "'");
                }

                // The same quoted list feeds the product query's IN clause below, so both queries
                // cover exactly the task's patients.
                sbQuery.Append(UtilityHelper.ConvertListToCommaDelimited(patientCrmReferences, false));

                sbQuery.Append(" ) ");

                // Runs against the CRM reader. Tables[0] of this result is the table the migration
                // loop walks.
                DataSet patientsDataset = LookupManagement.CrmExecuteDatasetQuery(sbQuery.ToString());

                // Stays null when the task migrates no product type. The per-patient product step
                // checks for null and is skipped in that case.
                DataSet patientProductsDataset = null;

                // Product rows are read only if at least one of the four product-type flags is set
                // on the task.
                if (migrationTask.IsMigrateAncillary || migrationTask.IsMigrateFeed || migrationTask.IsMigratePlastic || migrationTask.IsMigratePump)
                {
                    // Reads active patient products for the same contacts, joined to Contact so
                    // the same contact filters apply.
                    StringBuilder sbQueryProducts = new StringBuilder();
                    sbQueryProducts.Append(" Select asp_productnameidname, asp_PatientProduct.asp_ContactId, asp_PatientProduct.asp_ProductNameId, asp_frequency, ");
                    sbQueryProducts.Append(" asp_PatientProduct.ASP_Quantity, asp_PatientProduct.asp_InvoiceCategory, Asp_volumeper24hours, asp_volumeinformation, asp_deliverydate, asp_patientproductid ");
                    sbQueryProducts.Append(" from asp_PatientProduct ");
                    sbQueryProducts.Append(" inner join Contact on Contact.ContactId = asp_PatientProduct.asp_ContactId ");
                    sbQueryProducts.Append(" Where Contact.asp_type=1 AND Contact.DeletionStateCode = 0 AND Contact.StateCode=0 and asp_PatientProduct.StateCode = 0 AND asp_PatientProduct.DeletionStateCode = 0 ");
                    // Only product rows with a positive quantity or a positive 24-hour volume are
                    // read. isnull turns missing values into 0, so a row with both values missing
                    // is left out.
                    sbQueryProducts.Append(" AND (isnull(ASP_Quantity,0) > 0 OR isnull(Asp_volumeper24hours,0) > 0) ");
                    sbQueryProducts.Append(" And asp_PatientProduct.asp_ContactId in (" + UtilityHelper.ConvertListToCommaDelimited(patientCrmReferences, false) + ")  ");
                    // Opens the invoice category IN list, which is filled from the task's
                    // product-type flags.
                    sbQueryProducts.Append(" AND asp_InvoiceCategory in ( ");

                    // Each selected product type adds its CrmReference in quotes followed by a
                    // comma.
                    string filterInvoiceCategory = "";
                    // ProductTypeList is indexed directly, so the ancillary type id must be a key
                    // of that list whenever this flag is set. The same holds for the three lines
                    // below.
                    filterInvoiceCategory += migrationTask.IsMigrateAncillary ? "'" + ListManager.ProductTypeList[ListManager.ProductTypeIdAncillary].CrmReference + "'," : "";
                    filterInvoiceCategory += migrationTask.IsMigrateFeed ? "'" + ListManager.ProductTypeList[ListManager.ProductTypeIdFeed].CrmReference + "'," : "";
                    filterInvoiceCategory += migrationTask.IsMigratePlastic ? "'" + ListManager.ProductTypeList[ListManager.ProductTypeIdPlastic].CrmReference + "'," : "";
                    filterInvoiceCategory += migrationTask.IsMigratePump ? "'" + ListManager.ProductTypeList[ListManager.ProductTypeIdPump].CrmReference + "'," : "";
                    // Removes the trailing comma. For example, with feed and pump selected the
                    // text 'F','P', becomes 'F','P'. The enclosing if guarantees at least one flag
                    // is true, so the string is never empty here.
                    filterInvoiceCategory = filterInvoiceCategory.Remove(filterInvoiceCategory.Length - 1, 1);

                    sbQueryProducts.Append(filterInvoiceCategory);
                    sbQueryProducts.Append(" ) ");

                    // Runs the product query against the CRM reader. The loop filters this one
                    // DataSet per patient.
                    patientProductsDataset = LookupManagement.CrmExecuteDatasetQuery(sbQueryProducts.ToString());
                }

                // Patients collected here are notified to the CRM and cached only after the whole
                // task has succeeded. Each one is added inside its own committed scope.
                List<Patient> patientSaveInLuceneCache = new List<Patient>();

                // Passes the task to the data layer's process step before any patient is written.
                // This call sits outside the inner try, so a failure here propagates without
                // MigrationTaskFail being called.
                LookupDataProvider.MigrationTaskProcess(migrationTask.MigrationTaskId, loggedUserId);

                // Set to true only after every patient and MigrationTaskComplete have succeeded.
                // The finally block reads it to decide whether to notify the CRM.
                bool isMigrationOk = false;
                try
                {
                    // Tick counters for timing each patient. They are reset for every row so one
                    // patient's values never carry into the next.
                    long start = 0;
                    long end = 0;

                    // Walks the CRM rows, not the task list, so the set and order of patients come
                    // from the query result.
                    foreach (DataRow patientRow in patientsDataset.Tables[0].Rows)
                    {
                        start = 0;
                        end = 0;
                        // The start stamp is taken before the scope opens, and the end stamp after
                        // the using block, so the measured span includes the commit on dispose.
                        PerformanceMonitorHelper.QueryPerformanceCounter(ref start);

                        // One TransactionScope per patient. Complete is reached only at the end of
                        // the block, so an exception anywhere inside disposes the scope
                        // uncommitted and rolls back that patient's enlisted writes, while
                        // patients committed in earlier iterations stay committed.
                        using (TransactionScope ts = UtilityHelper.CreateTransactionScope())
                        {
                            // Add patient
                            Patient patient = new Patient();
                            patient.IsNewRegistration = false;
                            // The patient belongs to the task's trust. The receiving and referring
                            // trust fields below reuse this id.
                            patient.TrustId = migrationTask.TrustId;
                            // The CrmDataExchangeHelper methods translate CRM field values into
                            // this system's ids. Columns are read with ToString, so a DBNull
                            // column arrives as an empty string.
                            patient.AddressCountryId = CrmDataExchangeHelper.GetFieldCountryId(patientRow["asp_country"].ToString());
                            patient.AddressLine1 = patientRow["address1_line1"].ToString();
                            patient.AddressLine2 = patientRow["address1_line2"].ToString();
                            patient.AddressLine3 = patientRow["address1_line3"].ToString();
                            // The postcode is the outer and inner parts joined by one space. For
                            // example, X1 and 2Y give "X1 2Y", and two empty parts give a single
                            // space.
                            patient.AddressPostcode = patientRow["asp_postcodeouter"].ToString() + " " + patientRow["asp_postcodeinner"].ToString();
                            patient.AddressTown = patientRow["address1_city"].ToString();
                            patient.AdultPaediatric = CrmDataExchangeHelper.GetFieldAdultPaediatric(patientRow["asp_paedeatricoradult"].ToString());
                            patient.CarerName = patientRow["asp_contactcarer"].ToString();
                            // The carer's telephone comes from telephone2, while telephone1
                            // becomes the patient's contact number below.
                            patient.CarerTelephoneNumber = patientRow["telephone2"].ToString();
                            patient.CarerTypeId = CrmDataExchangeHelper.GetFieldCareRelationshipTypeId(patientRow["asp_relationshiptocontact"].ToString());
                            patient.ConsentObtainedId = CrmDataExchangeHelper.GetFieldConsentObtainedId(patientRow["asp_consenttype"].ToString());
                            patient.PatientConsentNotObtainedReason = patientRow["asp_nopatientconsent"].ToString();
                            patient.ContactMethodId = CrmDataExchangeHelper.GetFieldContactMethodId(patientRow["Preferredcontactmethodcode"].ToString());
                            patient.ContactNumber = patientRow["telephone1"].ToString();
                            patient.CrmReference = patientRow["ContactId"].ToString();
                            // Direct cast of the column value: a DBNull birth date throws
                            // InvalidCastException, which rolls back this patient and fails the
                            // whole task.
                            patient.DateOfBirth = (DateTime)patientRow["BirthDate"];
                            patient.DischargeANAId = CrmDataExchangeHelper.GetFieldAnaId(patientRow["asp_anaid"].ToString());
                            // Each sold-to lookup takes the trust id and a flag. Feed passes true,
                            // while ancillary and plastics pass false.
                            patient.DischargeAncillarySoldToId = CrmDataExchangeHelper.GetFieldSoldToId(patientRow["cts_ancillariessoldtoid"].ToString(), patient.TrustId, false);
                            // Order numbers map by suffix: asp_customerordernumber goes to
                            // ancillary, the 2 column to plastics and the 3 column to feed.
                            patient.DischargeAncillaryInvoiceNumber = patientRow["asp_customerordernumber"].ToString();
                            patient.DischargeFeedSoldToId = CrmDataExchangeHelper.GetFieldSoldToId(patientRow["cts_feedsoldtoid"].ToString(), patient.TrustId, true);
                            patient.DischargeFeedInvoiceNumber = patientRow["asp_customerordernumber3"].ToString();
                            patient.DischargePlasticsSoldToId = CrmDataExchangeHelper.GetFieldSoldToId(patientRow["cts_plasticssoldtoid"].ToString(), patient.TrustId, false);
                            patient.DischargePlasticsInvoiceNumber = patientRow["asp_customerordernumber2"].ToString();
                            patient.DischargeDaysFeedTTO = CrmDataExchangeHelper.GetIntegerValue(patientRow["asp_daysfeedtto"].ToString(), 7);
                            patient.DischargeDaysPlasticTTO = CrmDataExchangeHelper.GetIntegerValue(patientRow["asp_daysplasticstto"].ToString(), 7);
                            patient.DischargeDeliveryInstructions = patientRow["asp_deliveryinstructions"].ToString();
                            patient.DischargeDeliveryOptionId = CrmDataExchangeHelper.GetFieldScheduleDeliveryOptionId(patientRow["asp_scheduledelivery"].ToString());
                            patient.DischargeDispensingOptionId = CrmDataExchangeHelper.GetFieldDispensingOptionId(patientRow["asp_dispensingoption"].ToString());
                            // GetBooleanValue returns a nullable bool. These two fields keep it
                            // nullable, while the email and SMS flags below take .Value.
                            patient.DischargeIsBudgetHolderAgreedToPay = CrmDataExchangeHelper.GetBooleanValue(patientRow["asp_confbudgetholder"].ToString(), false);
                            patient.DischargeIsRequestedPrescriptionFromGP = CrmDataExchangeHelper.GetBooleanValue(patientRow["asp_gpcontactedcheckbox"].ToString(), false);
                            // Matches the CRM dietitian reference against the trust's HCP users
                            // loaded earlier. When no user matches, the id stays null.
                            patient.DischargeReceivingHcpId = hcps.Where(p => p.CrmReference == patientRow["asp_communitydietitianid"].ToString()).Select(p => p.UserId).FirstOrDefault();
                            patient.DischargeReferringHcpId = hcps.Where(p => p.CrmReference == patientRow["asp_referringdietitianid"].ToString()).Select(p => p.UserId).FirstOrDefault();
                            // The patient's HCP is the receiving HCP, so it is also null when no
                            // receiving user matched.
                            patient.HcpId = patient.DischargeReceivingHcpId;
                            patient.DischargeReceivingTrustId = patient.TrustId;
                            patient.DischargeReferringHospitalId = CrmDataExchangeHelper.GetFieldHospitalId(patientRow["asp_referringhospitalid"].ToString());
                            patient.DischargeReferringTrustId = patient.TrustId;
                            // Same direct cast as the birth date, so a DBNull discharge date
                            // throws and fails the task.
                            patient.DischargeRegistrationDate = (DateTime)patientRow["asp_dateofdischarge"];
                            patient.DischargeNonInventoryProducts = patientRow["asp_alertreason"].ToString();
                            patient.EmailAddress = patientRow["EmailAddress1"].ToString();
                            patient.FirstName = patientRow["FirstName"].ToString();
                            patient.Gender = CrmDataExchangeHelper.GetFieldGender(patientRow["GenderCode"].ToString());
                            patient.GPId = CrmDataExchangeHelper.GetFieldGPId(patientRow["asp_gpsurgeryid"].ToString());
                            patient.IsActive = true;
                            patient.IsConsentObtained = true;
                            patient.IsContactableByEmail = CrmDataExchangeHelper.GetBooleanValue(patientRow["asp_patientconsentstoemail"].ToString(), false).Value;
                            patient.IsContactableBySms = CrmDataExchangeHelper.GetBooleanValue(patientRow["asp_patientconsentstosms"].ToString(), false).Value;
                            patient.IsNewRegistration = false;
                            patient.LastName = patientRow["LastName"].ToString();
                            patient.MobileNumber = patientRow["mobilephone"].ToString();
                            patient.PatientHospitalNumber = patientRow["Asp_nhsnumber"].ToString();
                            // The CRM status is mapped first. If the mapping gives null or empty,
                            // the ACTIVE status below is used instead.
                            patient.PatientStatusId = CrmDataExchangeHelper.GetFieldPatientStatusId(patientRow["asp_patientstatus"].ToString());
                            patient.PrefferedLanguageId = CrmDataExchangeHelper.GetFieldLanguageId(patientRow["asp_preferredcontactlanguage"].ToString());
                            patient.SalutationId = CrmDataExchangeHelper.GetFieldTitleId(patientRow["Asp_title"].ToString());
                            // Submission status and patient type are the same for every migrated
                            // patient and are found by shortcode. FirstOrDefault is dereferenced
                            // directly, so those shortcodes must exist in the cached lists.
                            patient.PatientSubmissionStatusId = ListManager.PatientSubmissionStatusList.Values.Where(p => p.PatientSubmissionStatusShortcode == EnumPatientSubmissionStatus.SUBMISSION.ToString()).FirstOrDefault().PatientSubmissionStatusId;
                            patient.IsConsentObtained = true;
                            patient.PatientTypeId = ListManager.PatientTypeList.Values.Where(p => p.PatientTypeShortcode == EnumPatientType.PATIENT.ToString()).FirstOrDefault().PatientTypeId;

                            if (string.IsNullOrEmpty(patient.PatientStatusId))
                            {
                                // Fallback status looked up by the ACTIVE shortcode, with the same
                                // requirement that the cached list contains it.
                                patient.PatientStatusId = ListManager.PatientStatusList.Values.Where(p => p.PatientStatusShortcode == EnumPatientStatus.ACTIVE.ToString()).FirstOrDefault().PatientStatusId;
                            }

                            // Migration Task Patient
                            MigrationTaskPatient migrationTaskPatient = null;

                            // Finds the task entry for this CRM row by comparing the lower-cased
                            // task reference with the ContactId text.
                            if (migrationTaskPatients.Values.Where(p => p.PatientCrmReference.ToLower() == patientRow["ContactId"].ToString()).Count() > 0)
                            {
                                migrationTaskPatient = migrationTaskPatients.Values.Where(p => p.PatientCrmReference.ToLower() == patientRow["ContactId"].ToString()).FirstOrDefault();
                            }

                            // A CRM row with no matching task entry stops the run. The
                            // UserException leaves this scope uncommitted and reaches the catch
                            // below, which records the task as failed.
                            if (migrationTaskPatient == null)
                            {
                                throw new UserException("The patient could not be found in the list of migration patients: " + patientRow["ContactId"].ToString());
                            }

                            // The products and the submission calls below read patient.PatientId
                            // after this save, so the save must leave the new id on the object.
                            PatientManagement.PatientSave(patient, loggedUserId, false);
                            PatientManagement.PatientSave(patient, loggedUserId, false);

                            // Products
                            if (patientProductsDataset != null)
                            {
                                // Holds the category text of the current product row. It is
                                // reassigned on every iteration.
                                string invoiceCategory = "";

                                // DataTable.Select filters the already-loaded product rows in
                                // memory by this patient's ContactId, quoted inside the filter
                                // expression.
                                foreach (DataRow rowProduct in patientProductsDataset.Tables[0].Select(" asp_ContactId = '" + patient.CrmReference + "' "))
                                {
                                    PatientProduct patientProduct = null;
                                    patientProduct = new PatientProduct();

                                    // Each product row is mapped to this system's product id and
                                    // linked to the patient saved above, and its CRM id is kept as
                                    // the product's reference.
                                    patientProduct.ProductId = CrmDataExchangeHelper.GetFieldProductId(rowProduct["asp_ProductNameId"].ToString());
                                    patientProduct.PatientId = patient.PatientId;
                                    patientProduct.CrmReference = rowProduct["asp_patientproductid"].ToString();

                                    // The upper-cased category picks how the quantity fields are
                                    // filled: 1 is ancillary, 3 plastic, 2 feed and 4 pump. A
                                    // value outside these matches no case, leaves the type fields
                                    // unset, and the product is still saved.
                                    invoiceCategory = rowProduct["asp_InvoiceCategory"].ToString().ToUpper();
                                    switch (invoiceCategory)
                                    {
                                        case "1":
                                            // Convert.ToInt32 on the quantity text throws
                                            // FormatException when the text is empty or is not a
                                            // whole number, which fails the task.
                                            patientProduct.PlasticQuantity = Convert.ToInt32(rowProduct["asp_quantity"].ToString());
                                            patientProduct.PlasticProductFrequencyTypeId = CrmDataExchangeHelper.GetFieldProductFrequencyTypeId(rowProduct["asp_frequency"].ToString());
                                            // Ancillary and plastic rows both fill the plastic
                                            // quantity and frequency fields and differ only in
                                            // ProductTypeId.
                                            patientProduct.ProductTypeId = ListManager.ProductTypeIdAncillary;
                                            break;
                                        case "3":
                                            patientProduct.PlasticQuantity = Convert.ToInt32(rowProduct["asp_quantity"].ToString());
                                            patientProduct.PlasticProductFrequencyTypeId = CrmDataExchangeHelper.GetFieldProductFrequencyTypeId(rowProduct["asp_frequency"].ToString());
                                            patientProduct.ProductTypeId = ListManager.ProductTypeIdPlastic;
                                            break;
                                        case "2":
                                            patientProduct.FeedVolumeInformation = rowProduct["asp_volumeinformation"].ToString();
                                            // Feed maps asp_quantity to cases per month and the
                                            // 24-hour volume column to its own field. Both are
                                            // converted, so both columns must hold whole-number
                                            // text for a feed row.
                                            patientProduct.FeedCasesPerMonth = Convert.ToInt32(rowProduct["asp_quantity"].ToString());
                                            patientProduct.FeedVolumePer24Hours = Convert.ToInt32(rowProduct["Asp_volumeper24hours"].ToString());
                                            patientProduct.ProductTypeId = ListManager.ProductTypeIdFeed;
                                            break;
                                        case "4":
                                            // Pump products are created with no delivery required,
                                            // an empty serial and no delivery date.
                                            patientProduct.PumpIsDeliveryRequired = false;
                                            patientProduct.PumpSerialNumber = "";
                                            patientProduct.PumpDeliveryDate = null;
                                            patientProduct.ProductTypeId = ListManager.ProductTypeIdPump;
                                            break;
                                    }

                                    // Saved inside the same scope as the patient, so a product
                                    // failure also rolls back the patient.
                                    PatientManagement.PatientProductSave(patientProduct, loggedUserId);
                                }
                            }

                            // After the products are saved, the registration is submitted and the
                            // discharge is then accepted with the current local time. Both calls
                            // use the id from the patient save.
                            PatientManagement.PatientRegistrationSubmit(patient.PatientId, false, loggedUserId, false, false);
                            PatientManagement.PatientDischargeAccept(patient.PatientId, patient.CrmReference, DateTime.Now, loggedUserId);

                            // The task entry is flagged and saved inside the scope, so it commits
                            // together with the patient.
                            migrationTaskPatient.IsMigrated = true;
                            // Raises an ApplicationException on any non-Success code, which rolls
                            // this patient back.
                            MigrationTaskPatientSave(migrationTaskPatient, loggedUserId);

                            // Marks the patient as migrated inside the same scope as all of its
                            // other writes.
                            PatientManagement.PatientMarkAsMigrated(patient.PatientId, loggedUserId);
                            // Added before Complete. Any later exception leaves isMigrationOk
                            // false, so nothing in this list is notified.
                            patientSaveInLuceneCache.Add(patient);

                            // Concludes
                            ts.Complete();
                        }

                        // Performance
                        PerformanceMonitorHelper.QueryPerformanceCounter(ref end);
                        // Records the elapsed ticks for this patient under the MigrationTask
                        // counter. It runs only for rows whose scope ended without an exception.
                        PerformanceMonitorHelper.Process(end - start, EnumPerformanceCounter.MigrationTask);
                    }

                    // Runs once after all rows. A failure here is caught below in the same way as
                    // a patient failure.
                    MigrationTaskComplete(migrationTask.MigrationTaskId, loggedUserId);
                    // Reached only when every row and the completion call have succeeded.
                    isMigrationOk = true;
                }
                catch (Exception ex)
                {
                    // Records the failure with the exception message and then processes and
                    // rethrows it. Patients committed in earlier iterations stay committed, along
                    // with their task entries.
                    LookupDataProvider.MigrationTaskFail(migrationTask.MigrationTaskId, ex.Message, loggedUserId);
                    ExceptionHandler.ProcessException(ex);
                    throw;
                }
                finally
                {
                    // CRM notification and cache insertion happen only when the whole run has
                    // succeeded. After a failure, no patient is notified or cached here, including
                    // those already committed.
                    if (isMigrationOk)
                    {
                        // After commit, send message to Crm
                        // And put the patient inside lucene cache
                        foreach (Patient patient in patientSaveInLuceneCache)
                        {
                            // Runs after every scope has committed and outside any transaction,
                            // once per patient in processing order.
                            CrmServiceWrapper.PatientMigratedNotify(patient);
                            PatientManagement.PatientSaveInLuceneCache(patient.PatientId);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region  Feedback

        /// <summary>
        /// FeedbackSave method
        /// </summary>
        /// <param name="feedback">The feedback Object</param>
        public static void FeedbackSave(Feedback feedback)
        {
            // The recipient comes from configuration. The MailAddress constructor rejects a
            // malformed address before anything is sent or saved.
            MailAddress mailTo = new MailAddress(ConfigurationHelper.AppSettingFeedbackEmail);

            // The body is HTML, with each user-supplied value passed through HtmlEncode, so a
            // comment a<b arrives as a&lt;b. A user whose trust id is not in the cached list gets
            // an empty trust line instead of a KeyNotFoundException.
            EmailAudit emailAudit = new EmailAudit()
            {
                EmailPriority = MailPriority.Normal,
                EmailTO = new[] { mailTo },
                MailSubject = "Cytebex eRegistration Feedback",
                MailContent = "<br/>Name: " + System.Net.WebUtility.HtmlEncode(WebManager.CurrentLoggedUser.Name) + "<br/>Email: " + System.Net.WebUtility.HtmlEncode(WebManager.CurrentLoggedUser.EmailAddress) + "<br/>Username: " + System.Net.WebUtility.HtmlEncode(WebManager.CurrentLoggedUser.Username) + "<br/>Trust: " + System.Net.WebUtility.HtmlEncode(ListManager.TrustList.ContainsKey(WebManager.CurrentLoggedUser.TrustId) ? ListManager.TrustList[WebManager.CurrentLoggedUser.TrustId].TrustName : "") + "<br/><br/>Message: " + System.Net.WebUtility.HtmlEncode(feedback.Comments),
                IsInternalUrl = true
            };

            // Sending happens before the save so that IsSent stores the send result. A false
            // result is recorded, not thrown.
            feedback.IsSent = WebManager.SendEmail(emailAudit);

            // The feedback is stored whether or not the mail was sent, stamped with the current
            // user.
            LookupDataProvider.FeedbackSave(feedback, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region  EmailAudit

        /// <summary>
        /// EmailAuditCreate method
        /// </summary>
        /// <param name="emailAudit">The email audit Obejct</param>
        /// <returns>the email audit id</returns>
        public static string EmailAuditCreate(EmailAudit emailAudit)
        {
            try
            {
                // The audit is created without a user id.
                ResponseCode responseCode = LookupDataProvider.EmailAuditCreate(emailAudit);

                if (responseCode == ResponseCode.Success)
                {
                    // The id is read from the object after the create, so the data layer must set
                    // EmailAuditId on it.
                    return emailAudit.EmailAuditId;
                }
                else
                {
                    // Any code other than Success is processed and rethrown, so callers receive no
                    // id.
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// EmailAuditGet method
        /// </summary>
        /// <param name="emailAuditId">The email audit id</param>
        /// <returns>EmailAudit object</returns>
        public static EmailAudit EmailAuditGet(string emailAuditId)
        {
            // Single audit by id through the provider.
            return LookupDataProvider.EmailAuditGet(emailAuditId);
        }

        #endregion

        #region  System API Call

        /// <summary>
        /// SystemApiCallSearch method
        /// </summary>
        /// <param name="systemApiCallTypeId">The System Api Call Type Id</param>
        /// <param name="dateCreatedFromDaysAdd">The date created from</param>
        /// <param name="dateCreatedToDaysAdd">The date created to</param>
        /// <returns>the system api call dataset </returns>
        public static DataSet SystemApiCallSearch(string systemApiCallTypeId, int? dateCreatedFromDaysAdd, int? dateCreatedToDaysAdd)
        {
            // Both day offsets are nullable and are passed through unchanged.
            return LookupDataProvider.SystemApiCallSearch(systemApiCallTypeId, dateCreatedFromDaysAdd, dateCreatedToDaysAdd);
        }

        #endregion

        #region Audit

        /// <summary>
        /// AuditSearch method
        /// </summary>
        /// <param name="auditType">The audit type</param>
        /// <param name="reference">The record reference</param>
        /// <param name="dateAuditFromDaysAdd">The date audit from</param>
        /// <param name="dateAuditToDaysAdd">The date audit to</param>
        /// <returns>Dataset</returns>
        public static DataSet AuditSearch(string auditType, string reference, int? dateAuditFromDaysAdd, int? dateAuditToDaysAdd)
        {
            // Forwards the audit type, record reference and both nullable day offsets, and returns
            // a DataSet.
            return LookupDataProvider.AuditSearch(auditType, reference, dateAuditFromDaysAdd, dateAuditToDaysAdd);
        }

        #endregion

        #region System Configuration

        /// <summary>
        /// SystemConfigurationSave method
        /// </summary>
        /// <param name="systemConfiguration">The system configuration Object</param>
        public static void SystemConfigurationSave(SystemConfiguration systemConfiguration)
        {
            try
            {
                // Saving configuration is stamped with the current user and has no Duplicate
                // branch.
                ResponseCode responseCode = LookupDataProvider.SystemConfigurationSave(systemConfiguration, WebManager.CurrentLoggedUserId);

                if (responseCode == ResponseCode.Success)
                {
                    // Reloads the cached configuration so later reads see the saved values.
                    ListManager.RefreshSystemConfiguration();
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Fills an RTF letter template for one patient and returns the resulting file's bytes. The
        /// template is read as text by its number, each [TAG] is replaced in turn, address and
        /// product tables are built as RTF groups and substituted, then the text is written to a
        /// GUID-named temporary file, read back, and deleted in finally.
        /// </summary>
        public static byte[] CreateLetter(string letterTemplateAutoNumber, Patient patient)
        {
            // A new GUID for each call keeps concurrent letters from sharing a temporary file
            // name.
            string tempFileName = Guid.NewGuid().ToString();

            try
            {
                // The path is the configuration folder, then TemplateLetter, then the number plus
                // .rtf. A missing template throws FileNotFoundException, which the catch processes
                // and rethrows.
                string templateFile = File.ReadAllText(ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + letterTemplateAutoNumber + ".rtf");

                string file = templateFile;

                // Replacement works on raw RTF text, so a tag is filled only where its characters
                // sit together in the template source. The closing bracket keeps a short tag such
                // as [GPADDRESS] from matching inside [GPADDRESSLINE1].
                file = file.Replace("[PATIENTAGE]", patient.Age.ToString());
                // GetTagString turns null or empty into a single space, so an unfilled tag leaves
                // a space rather than vanishing.
                file = file.Replace("[ANANAME]", GetTagString(patient.DischargeANAName));
                file = file.Replace("[ANCILLARYINVOICEADDRESS]", GetTagString(patient.DischargeAncillarySoldToOrganisationName));
                // The SOLDTO tags take the same organisation name as the INVOICEADDRESS tags. The
                // feed and plastic pairs below do the same.
                file = file.Replace("[ANCILLARYSOLDTO]", GetTagString(patient.DischargeAncillarySoldToOrganisationName));
                file = file.Replace("[ANCILLARYINVOICENUMBER]", GetTagString(patient.DischargeAncillaryInvoiceNumber));
                // Boolean tags become Yes, No, or an empty string when the value is null.
                file = file.Replace("[BUDGETHOLDERAGREEDTOPAY]", GetTagBooleanYesOrNo(patient.DischargeIsBudgetHolderAgreedToPay));
                // A null day count becomes an empty string, not the single space GetTagString
                // would give.
                file = file.Replace("[DAYSFEEDTTO]", patient.DischargeDaysFeedTTO == null ? "" : patient.DischargeDaysFeedTTO.Value.ToString());
                file = file.Replace("[DAYSPLASTICTTO]", patient.DischargeDaysPlasticTTO == null ? "" : patient.DischargeDaysPlasticTTO.Value.ToString());
                file = file.Replace("[DELIVERYINSTRUCTIONS]", GetTagString(patient.DischargeDeliveryInstructions));
                file = file.Replace("[DISPENSINGOPTION]", GetTagString(patient.DischargeDispensingOptionDescription));
                file = file.Replace("[EREGISTRATIONSTATUS]", GetTagString(patient.PatientSubmissionStatusDescription));
                file = file.Replace("[FEEDINVOICEADDRESS]", GetTagString(patient.DischargeFeedSoldToOrganisationName));
                file = file.Replace("[FEEDSOLDTO]", GetTagString(patient.DischargeFeedSoldToOrganisationName));
                file = file.Replace("[FEEDINVOICENUMBER]", GetTagString(patient.DischargeFeedInvoiceNumber));
                file = file.Replace("[GPADDRESS]", GetTagString(patient.GPAddress));
                file = file.Replace("[GPADDRESSLINE1]", GetTagString(patient.GPAddressLine1));
                file = file.Replace("[GPADDRESSLINE2]", GetTagString(patient.GPAddressLine2));
                file = file.Replace("[GPADDRESSLINE3]", GetTagString(patient.GPAddressLine3));
                file = file.Replace("[GPADDRESSPOSTCODE]", GetTagString(patient.GPAddressPostcode));
                file = file.Replace("[GPADDRESSTOWN]", GetTagString(patient.GPAddressTown));
                file = file.Replace("[GPNAME]", GetTagString(patient.GPName));
                file = file.Replace("[GPPRACTICE]", GetTagString(patient.GPPractice));
                file = file.Replace("[GPTELEPHONENUMBER]", GetTagString(patient.GPTelephoneNumber));
                file = file.Replace("[PATIENTADDRESS]", GetTagString(patient.PatientAddress));
                file = file.Replace("[PATIENTADDRESSLINE1]", GetTagString(patient.AddressLine1));
                file = file.Replace("[PATIENTADDRESSLINE2]", GetTagString(patient.AddressLine2));
                file = file.Replace("[PATIENTADDRESSLINE3]", GetTagString(patient.AddressLine3));
                file = file.Replace("[PATIENTADDRESSPOSTCODE]", GetTagString(patient.AddressPostcode));
                file = file.Replace("[PATIENTADDRESSTOWN]", GetTagString(patient.AddressTown));
                file = file.Replace("[PATIENTADDRESSFULL]", GetTagString(patient.PatientAddress));
                file = file.Replace("[PATIENTADDRESSCOUNTRY]", GetTagString(patient.AddressCountryDescription));
                file = file.Replace("[PATIENTADULTPAEDIATRIC]", GetTagString(patient.AdultPaediatricDescription));
                file = file.Replace("[PATIENTCARERNAME]", GetTagString(patient.CarerName));
                file = file.Replace("[PATIENTCARERTELEPHONENUMBER]", GetTagString(patient.CarerTelephoneNumber));
                file = file.Replace("[PATIENTCARERTRELATIONSHIP]", GetTagString(patient.CarerTypeDescription));
                file = file.Replace("[PATIENTCOMMENTS]", GetTagString(patient.Comments));
                file = file.Replace("[PATIENTCONSENT]", GetTagBooleanYesOrNo(patient.IsConsentObtained));
                file = file.Replace("[PATIENTCONSENTCARERREASON]", GetTagString(patient.PatientConsentNotObtainedReason));
                file = file.Replace("[PATIENTCONSENTTYPE]", GetTagString(patient.ConsentObtainedDescription));
                file = file.Replace("[PATIENTCONTACTABLEBYEMAIL]", GetTagBooleanYesOrNo(patient.IsContactableByEmail));
                file = file.Replace("[PATIENTCONTACTABLEBYSMS]", GetTagBooleanYesOrNo(patient.IsContactableBySms));
                file = file.Replace("[PATIENTCONTACTMETHOD]", GetTagString(patient.ContactMethodDescription));
                file = file.Replace("[PATIENTCONTACTNUMBER]", GetTagString(patient.ContactNumber));
                // The date of birth is formatted day/month/year. In a .NET custom format the '/'
                // is the current culture's date separator.
                file = file.Replace("[PATIENTDATEOFBIRTH]", GetTagString(patient.DateOfBirth.ToString("dd/MM/yyyy")));
                file = file.Replace("[PATIENTEMAILADDRESS]", GetTagString(patient.EmailAddress));
                file = file.Replace("[PATIENTFIRSTNAME]", GetTagString(patient.FirstName));
                file = file.Replace("[PATIENTGENDER]", GetTagString(patient.Gender));
                file = file.Replace("[PATIENTGENDERDESCRIPTION]", GetTagString(patient.GenderDescription));
                file = file.Replace("[PATIENTHCPNAME]", GetTagString(patient.HcpName));
                file = file.Replace("[PATIENTHOSPITALNUMBER]", GetTagString(patient.PatientHospitalNumberFormatted));
                file = file.Replace("[PATIENTLANGUAGE]", GetTagString(patient.PrefferedLanguageDescription));
                file = file.Replace("[PATIENTLASTNAME]", GetTagString(patient.LastName));
                file = file.Replace("[PATIENTMOBILENUMBER]", GetTagString(patient.MobileNumber));
                file = file.Replace("[PATIENTNAME]", GetTagString(patient.Name));
                file = file.Replace("[PATIENTSTATUS]", GetTagString(patient.PatientStatusDescription));
                file = file.Replace("[PATIENTTELEPHONENUMBER]", GetTagString(patient.ContactNumber));
                file = file.Replace("[PATIENTTITLE]", GetTagString(patient.SalutationDescription));
                file = file.Replace("[PLASTICINVOICEADDRESS]", GetTagString(patient.DischargePlasticsSoldToOrganisationName));
                file = file.Replace("[PLASTICSOLDTO]", GetTagString(patient.DischargePlasticsSoldToOrganisationName));
                file = file.Replace("[PLASTICINVOICENUMBER]", GetTagString(patient.DischargePlasticsInvoiceNumber));
                file = file.Replace("[RECEIVINGHCPNAME]", GetTagString(patient.DischargeReceivingHcpName));
                file = file.Replace("[RECEIVINGTRUST]", GetTagString(patient.DischargeReceivingTrustName));
                file = file.Replace("[RECEIVINGTRUSTADDRESS]", GetTagString(patient.DischargeReceivingTrustAddress));
                file = file.Replace("[REFERRINGHCPNAME]", GetTagString(patient.DischargeReferringHcpName));
                file = file.Replace("[REFERRINGHOSPITAL]", GetTagString(patient.DischargeReferringHospitalName));
                file = file.Replace("[REFERRINGHOSPITALADDRESS]", GetTagString(patient.DischargeReferringHospitalAddress));
                file = file.Replace("[REFERRINGTRUST]", GetTagString(patient.DischargeReferringTrustName));
                file = file.Replace("[REFERRINGTRUSTADDRESS]", GetTagString(patient.DischargeReferringTrustAddress));
                file = file.Replace("[REGISTRATIONDATE]", GetTagString(patient.DischargeRegistrationDateText));
                file = file.Replace("[REGISTRATIONDELIVERYINSTRUCTIONS]", GetTagString(patient.DischargeDeliveryInstructions));
                file = file.Replace("[NONINVENTORYPRODUCTS]", GetTagString(patient.DischargeNonInventoryProducts));
                file = file.Replace("[REQUESTEDPRESCRIPTIONFROMGP]", GetTagBooleanYesOrNo(patient.DischargeIsRequestedPrescriptionFromGP));
                // The additional address tags are always blanked. Addresses appear only through
                // [ADDITIONALADDRESSFULL] below.
                file = file.Replace("[ADDITIONALADDRESSLINE1]", "");
                file = file.Replace("[ADDITIONALADDRESSLINE2]", "");
                file = file.Replace("[ADDITIONALADDRESSLINE3]", "");
                file = file.Replace("[ADDITIONALADDRESSPOSTCODE]", "");
                file = file.Replace("[ADDITIONALADDRESSTOWN]", "");
                file = file.Replace("[ADDITIONALADDRESSTYPE]", "");
                file = file.Replace("[ADDITIONALADDRESSCOUNTRY]", "");

                // Both HCP users are loaded fresh from UserDataProvider with an empty second
                // argument. Either result may be null, and the checks below handle that.
                User receivingHcpUser = GalteTec.Client.Cytebex.ERegistration.DataAccess.UserDataProvider.UserGet(patient.DischargeReceivingHcpId, "");
                User referringHcpUser = GalteTec.Client.Cytebex.ERegistration.DataAccess.UserDataProvider.UserGet(patient.DischargeReferringHcpId, "");

                // These start empty, and GetTagString later turns any that stay empty into a
                // single space.
                string receivingHcpUserEmail = "";
                string receivingHcpUserTelephone = "";
                string referringHcpUserEmail = "";
                string referringHcpUserTelephone = "";

                // Email and telephone are copied only when the user exists and the field is
                // non-empty.
                if (receivingHcpUser != null)
                {
                    if (!string.IsNullOrEmpty(receivingHcpUser.EmailAddress))
                    {
                        receivingHcpUserEmail = receivingHcpUser.EmailAddress;
                    }

                    if (!string.IsNullOrEmpty(receivingHcpUser.TelephoneNumber))
                    {
                        receivingHcpUserTelephone = receivingHcpUser.TelephoneNumber;
                    }
                }

                if (referringHcpUser != null)
                {
                    if (!string.IsNullOrEmpty(referringHcpUser.EmailAddress))
                    {
                        referringHcpUserEmail = referringHcpUser.EmailAddress;
                    }

                    if (!string.IsNullOrEmpty(referringHcpUser.TelephoneNumber))
                    {
                        referringHcpUserTelephone = referringHcpUser.TelephoneNumber;
                    }
                }

                // These four tags are filled after the user lookups because their values do not
                // come from the Patient object.
                file = file.Replace("[RECEIVINGHCPEMAIL]", GetTagString(receivingHcpUserEmail));
                file = file.Replace("[RECEIVINGHCPTELEPHONE]", GetTagString(receivingHcpUserTelephone));
                file = file.Replace("[REFERRINGHCPEMAIL]", GetTagString(referringHcpUserEmail));
                file = file.Replace("[REFERRINGHCPTELEPHONE]", GetTagString(referringHcpUserTelephone));


                // Twelve RTF fragments, one per table tag. Each starts with a group header and a
                // header row, gets one row per matching address or product, and is closed with
                // \pard\par}.
                StringBuilder addressTabFullAddress = new StringBuilder();
                StringBuilder feedTabFullFeed = new StringBuilder();
                StringBuilder feedOnlyTabFeedOnly = new StringBuilder();
                StringBuilder feedTabFeedOnlyNoAddress = new StringBuilder();
                StringBuilder feedPharmacyTabPharmacyFeed = new StringBuilder();
                StringBuilder plasticAncillaryTabPlasticAncillary = new StringBuilder();
                StringBuilder plasticAncillaryTabPlasticAncillaryNoAddress = new StringBuilder();
                StringBuilder plasticAncillaryOnlyTabPlasticAncillaryOnly = new StringBuilder();
                StringBuilder pumpTabPump = new StringBuilder();
                StringBuilder pumpOnlyTabPumpOnly = new StringBuilder();
                StringBuilder productAddressTabProductType = new StringBuilder();
                StringBuilder productNoAddressTabProductType = new StringBuilder();

                // In each row, \trowd starts the row, each \cellxN sets a cell's right edge in
                // twips, \intbl marks table text and \cell ends a cell. Here Type ends at 3000 and
                // Address at 10000.
                addressTabFullAddress.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx3000\cellx10000\intbl " + "Type" + @"\cell " + "Address" + @"\cell\row ");
                feedOnlyTabFeedOnly.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx7000\intbl " + "Product" + @"\cell" + @"\row ");
                // The feed table has three cells ending at 4000, 6000 and 9000: product, cases per
                // month labelled Singles, and address type.
                feedTabFullFeed.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx4000\cellx6000\cellx9000\intbl " + "Product" + @"\cell " + "Singles" + @"\cell " + "Address" + @"\cell " + @"\row ");
                // The no-address feed variant keeps two cells, the second running to 15000.
                feedTabFeedOnlyNoAddress.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx4000\cellx15000\intbl " + "Product" + @"\cell " + "Singles" + @"\cell " + @"\row ");
                // The pharmacy feed table adds a PIP Code cell between Singles and Address.
                feedPharmacyTabPharmacyFeed.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx4000\cellx5000\cellx8000\cellx10000\intbll " + "Product" + @"\cell " + "Singles" + @"\cell " + "PIP Code" + @"\cell " + "Address" + @"\cell " + @"\row ");
                plasticAncillaryOnlyTabPlasticAncillaryOnly.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx7000\intbl " + "Product" + @"\cell" + @"\row ");
                // Plastic and ancillary products share one table with four cells: product,
                // quantity, frequency and address type.
                plasticAncillaryTabPlasticAncillary.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx4000\cellx5000\cellx8000\cellx10000\intbl " + "Product" + @"\cell " + " Quantity" + @"\cell " + "Frequency" + @"\cell " + " Address" + @"\cell " + @"\row ");
                // The no-address variant keeps the fourth cell but leaves it blank, so the column
                // edges match the full table.
                plasticAncillaryTabPlasticAncillaryNoAddress.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx4000\cellx5000\cellx8000\cellx10000\intbl " + "Product" + @"\cell " + " Quantity" + @"\cell " + "Frequency" + @"\cell " + " " + @"\cell " + @"\row ");
                pumpOnlyTabPumpOnly.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx7000\intbl " + "Product" + @"\cell" + @"\row ");
                // The pump table holds product, serial, delivery date and address type, ending at
                // 4000, 6000, 7000 and 10000.
                pumpTabPump.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx4000\cellx6000\cellx7000\cellx10000\intbl " + "Product" + @"\cell " + "Serial" + @"\cell " + "Date" + @"\cell " + "Address" + @"\cell " + @"\row ");
                productNoAddressTabProductType.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx7000\intbl " + "Product" + @"\cell" + @"\row ");
                // The general product table puts the product type description first, then the
                // product and its address type.
                productAddressTabProductType.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx2000\cellx7000\cellx10000\intbl " + "Type" + @"\cell " + "Product" + @"\cell " + "Address" + @"\cell " + @"\row ");

                // One row per patient address, holding its type description and full address text.
                foreach (PatientAddress patientAddress in patient.Addresses.Values)
                {
                    addressTabFullAddress.AppendLine(@"\trowd\cellx3000\cellx10000\intbl " + patientAddress.AddressTypeDescription + " \\cell " + patientAddress.FullAddress.ToString() + " \\cell " + @"\row");
                }
                // Feed products fill four fragments at once. FeedCasesPerMonth.Value requires
                // every feed product to have a value, or InvalidOperationException ends the
                // letter.
                foreach (PatientProduct patientProduct in patient.Products.Values.Where(p => p.ProductTypeId == ListManager.ProductTypeIdFeed))
                {
                    feedOnlyTabFeedOnly.AppendLine(@"\trowd\cellx7000\intbl " + patientProduct.ProductDescription + " " + @"\cell" + @"\row");

                    feedTabFullFeed.AppendLine(@"\trowd\cellx4000\cellx6000\cellx9000\intbl " + patientProduct.ProductDescription + " " + @"\cell " + patientProduct.FeedCasesPerMonth.Value.ToString() + @" \cell " + patientProduct.PatientAddressTypeDescription + " " + @"\cell " + @"\row");
                    feedTabFeedOnlyNoAddress.AppendLine(@"\trowd\cellx4000\cellx15000\intbl " + patientProduct.ProductDescription + " " + @"\cell " + patientProduct.FeedCasesPerMonth.Value.ToString() + @" \cell " + @"\row");
                    // A null or empty PIP code becomes an empty cell.
                    feedPharmacyTabPharmacyFeed.AppendLine(@"\trowd\cellx4000\cellx5000\cellx8000\cellx10000\intbl " + patientProduct.ProductDescription + " " + @"\cell " + patientProduct.FeedCasesPerMonth.Value.ToString() + @" \cell " + (string.IsNullOrEmpty(patientProduct.PIPCode) ? "" : patientProduct.PIPCode.ToString()) + @" \cell " + patientProduct.PatientAddressTypeDescription + " " + @"\cell " + @"\row");
                }
                // Ancillary and plastic products share the same rows, and PlasticQuantity.Value
                // must be set for each of them.
                foreach (PatientProduct patientProduct in patient.Products.Values.Where(p => p.ProductTypeId == ListManager.ProductTypeIdAncillary || p.ProductTypeId == ListManager.ProductTypeIdPlastic))
                {
                    plasticAncillaryOnlyTabPlasticAncillaryOnly.AppendLine(@"\trowd\cellx7000\intbl " + patientProduct.ProductDescription + " " + @"\cell" + @"\row");
                    plasticAncillaryTabPlasticAncillary.AppendLine(@"\trowd\cellx4000\cellx5000\cellx8000\cellx10000\intbl " + patientProduct.ProductDescription + " " + @"\cell " + patientProduct.PlasticQuantity.Value.ToString() + @" \cell " + patientProduct.PlasticProductFrequencyTypeDescription + @" \cell " + patientProduct.PatientAddressTypeDescription + " " + @"\cell " + @"\row");
                    plasticAncillaryTabPlasticAncillaryNoAddress.AppendLine(@"\trowd\cellx4000\cellx5000\cellx8000\cellx10000\intbl " + patientProduct.ProductDescription + " " + @"\cell " + patientProduct.PlasticQuantity.Value.ToString() + @" \cell " + patientProduct.PlasticProductFrequencyTypeDescription + @" \cell  \cell " + @"\row");
                }
                // Pump rows show the serial number and the delivery date text as stored on the
                // product.
                foreach (PatientProduct patientProduct in patient.Products.Values.Where(p => p.ProductTypeId == ListManager.ProductTypeIdPump))
                {
                    pumpOnlyTabPumpOnly.AppendLine(@"\trowd\cellx7000\intbl " + patientProduct.ProductDescription + " " + @"\cell" + @"\row");
                    pumpTabPump.AppendLine(@"\trowd\cellx4000\cellx6000\cellx7000\cellx10000\intbl " + patientProduct.ProductDescription + " " + @"\cell " + patientProduct.PumpSerialNumber + " \\cell " + patientProduct.PumpDeliveryDateText + " \\cell " + patientProduct.PatientAddressTypeDescription + " " + @"\cell " + @"\row");
                }
                // Every product, of any type, goes into the two general tables. ProductTypeList is
                // indexed by the product's type id, so that id must be a cached key.
                foreach (PatientProduct patientProduct in patient.Products.Values)
                {
                    productNoAddressTabProductType.AppendLine(@"\trowd\cellx7000\intbl " + patientProduct.ProductDescription + " " + @"\cell" + @"\row");
                    productAddressTabProductType.AppendLine(@"\trowd\cellx2000\cellx7000\cellx10000\intbl " + ListManager.ProductTypeList[patientProduct.ProductTypeId].ProductTypeDescription + " \\cell " + patientProduct.ProductDescription + " \\cell " + patientProduct.PatientAddressTypeDescription + " " + @"\cell " + @"\row");
                }

                // Closes each fragment's paragraph and group so that the inserted table does not
                // leave an open brace in the template.
                addressTabFullAddress.Append("\\pard\\par} ");
                feedOnlyTabFeedOnly.Append("\\pard\\par} ");
                feedTabFullFeed.Append("\\pard\\par} ");
                feedTabFeedOnlyNoAddress.Append("\\pard\\par} ");
                feedPharmacyTabPharmacyFeed.Append("\\pard\\par} ");
                plasticAncillaryOnlyTabPlasticAncillaryOnly.Append("\\pard\\par} ");
                plasticAncillaryTabPlasticAncillary.Append("\\pard\\par} ");
                plasticAncillaryTabPlasticAncillaryNoAddress.Append("\\pard\\par} ");
                pumpOnlyTabPumpOnly.Append("\\pard\\par} ");
                pumpTabPump.Append("\\pard\\par} ");
                productNoAddressTabProductType.Append("\\pard\\par} ");
                productAddressTabProductType.Append("\\pard\\par} ");

                // Each fragment is a complete brace group, so it can replace a tag anywhere in the
                // body. A fragment with no data rows still shows its header row.
                file = file.Replace("[ADDITIONALADDRESSFULL]", GetTagString(addressTabFullAddress.ToString()));
                file = file.Replace("[FEED]", GetTagString(feedTabFullFeed.ToString()));
                file = file.Replace("[FEED-NOADDRESS]", GetTagString(feedTabFeedOnlyNoAddress.ToString()));
                file = file.Replace("[FEEDONLY]", GetTagString(feedOnlyTabFeedOnly.ToString()));
                file = file.Replace("[PHARMACY-FEED]", GetTagString(feedPharmacyTabPharmacyFeed.ToString()));
                file = file.Replace("[PLASTICANCILLARY]", GetTagString(plasticAncillaryTabPlasticAncillary.ToString()));
                file = file.Replace("[PLASTICANCILLARY-NOADDRESS]", GetTagString(plasticAncillaryTabPlasticAncillaryNoAddress.ToString()));
                file = file.Replace("[PLASTICANCILLARYONLY]", GetTagString(plasticAncillaryOnlyTabPlasticAncillaryOnly.ToString()));
                file = file.Replace("[PUMP]", GetTagString(pumpTabPump.ToString()));
                file = file.Replace("[PUMPONLY]", GetTagString(pumpOnlyTabPumpOnly.ToString()));
                file = file.Replace("[PRODUCT]", GetTagString(productAddressTabProductType.ToString()));
                file = file.Replace("[PRODUCTONLY]", GetTagString(productNoAddressTabProductType.ToString()));

                // Writes the filled text through a temporary file and reads the bytes back.
                // File.WriteAllText encodes the text as UTF-8 without a byte order mark.
                File.WriteAllText(ConfigurationHelper.AppSettingTemporaryFolderLocation + "/" + tempFileName + ".rtf", file);

                // The byte array is produced before finally runs, so the delete below cannot
                // change the returned value.
                return File.ReadAllBytes(ConfigurationHelper.AppSettingTemporaryFolderLocation + "/" + tempFileName + ".rtf");
            }
            catch (Exception ex)
            {
                // Passes the failure to ExceptionHandler before it reaches the caller. The
                // temporary file is still removed in finally.
                ExceptionHandler.ProcessException(ex);
                throw ex;
            }
            finally
            {
                // Deletes the temporary file on success and on failure. The Exists check covers a
                // failure that happens before the write.
                if (File.Exists(ConfigurationHelper.AppSettingTemporaryFolderLocation + "/" + tempFileName + ".rtf"))
                {
                    File.Delete(ConfigurationHelper.AppSettingTemporaryFolderLocation + "/" + tempFileName + ".rtf");
                }
            }
        }

        /// <summary>
        /// Fills a template through a Windows Forms RichTextBox. The template is copied to a
        /// GUID-named file in the template folder, loaded as RTF, its tags are replaced in the
        /// control's Rtf text, it is saved back over the copy and read as bytes, and the copy is
        /// deleted in finally.
        /// </summary>
        public static byte[] CreateLetterOld(string letterTemplateAutoNumber, Patient patient)
        {
            // The GUID names the copy, so concurrent calls do not overwrite each other's working
            // file.
            string tempFileName = Guid.NewGuid().ToString();

            // Stays null until the saved file is read, and is returned after finally.
            byte[] fileContents = null;

            try
            {
                // The control is used only to load, edit and save RTF text, and it is never
                // displayed here.
                RichTextBox rtxt = new RichTextBox();
                // The copy sits beside the templates under the GUID name, so the template file
                // itself is never modified.
                File.Copy(ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + letterTemplateAutoNumber + ".rtf", ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + tempFileName + ".rtf");
                // ReadFile
                rtxt.LoadFile(ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + tempFileName + ".rtf", RichTextBoxStreamType.RichText);

                // Replace Tags
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTAGE]", patient.Age.ToString());
                // Each assignment to Rtf makes the control parse the new text, and the next
                // Replace reads the control's regenerated Rtf. A tag is found only if it survives
                // the control's own RTF output.
                rtxt.Rtf = rtxt.Rtf.Replace("[ANANAME]", GetTagString(patient.DischargeANAName));
                rtxt.Rtf = rtxt.Rtf.Replace("[ANCILLARYINVOICEADDRESS]", GetTagString(patient.DischargeAncillarySoldToOrganisationName));
                rtxt.Rtf = rtxt.Rtf.Replace("[ANCILLARYINVOICENUMBER]", GetTagString(patient.DischargeAncillaryInvoiceNumber));
                rtxt.Rtf = rtxt.Rtf.Replace("[BUDGETHOLDERAGREEDTOPAY]", GetTagBooleanYesOrNo(patient.DischargeIsBudgetHolderAgreedToPay));
                rtxt.Rtf = rtxt.Rtf.Replace("[DAYSFEEDTTO]", patient.DischargeDaysFeedTTO == null ? "" : patient.DischargeDaysFeedTTO.Value.ToString());
                rtxt.Rtf = rtxt.Rtf.Replace("[DAYSPLASTICTTO]", patient.DischargeDaysPlasticTTO == null ? "" : patient.DischargeDaysPlasticTTO.Value.ToString());
                rtxt.Rtf = rtxt.Rtf.Replace("[DELIVERYINSTRUCTIONS]", GetTagString(patient.DischargeDeliveryInstructions));
                rtxt.Rtf = rtxt.Rtf.Replace("[DISPENSINGOPTION]", GetTagString(patient.DischargeDispensingOptionDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[EREGISTRATIONSTATUS]", GetTagString(patient.PatientSubmissionStatusDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[FEEDINVOICEADDRESS]", GetTagString(patient.DischargeFeedSoldToOrganisationName));
                rtxt.Rtf = rtxt.Rtf.Replace("[FEEDINVOICENUMBER]", GetTagString(patient.DischargeFeedInvoiceNumber));
                rtxt.Rtf = rtxt.Rtf.Replace("[GPADDRESS]", GetTagString(patient.GPAddress));
                rtxt.Rtf = rtxt.Rtf.Replace("[GPADDRESSLINE1]", GetTagString(patient.GPAddressLine1));
                rtxt.Rtf = rtxt.Rtf.Replace("[GPADDRESSLINE2]", GetTagString(patient.GPAddressLine2));
                rtxt.Rtf = rtxt.Rtf.Replace("[GPADDRESSLINE3]", GetTagString(patient.GPAddressLine3));
                rtxt.Rtf = rtxt.Rtf.Replace("[GPADDRESSPOSTCODE]", GetTagString(patient.GPAddressPostcode));
                rtxt.Rtf = rtxt.Rtf.Replace("[GPADDRESSTOWN]", GetTagString(patient.GPAddressTown));
                rtxt.Rtf = rtxt.Rtf.Replace("[GPNAME]", GetTagString(patient.GPName));
                rtxt.Rtf = rtxt.Rtf.Replace("[GPPRACTICE]", GetTagString(patient.GPPractice));
                rtxt.Rtf = rtxt.Rtf.Replace("[GPTELEPHONENUMBER]", GetTagString(patient.GPTelephoneNumber));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTADDRESS]", GetTagString(patient.PatientAddress));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTADDRESSLINE1]", GetTagString(patient.AddressLine1));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTADDRESSLINE2]", GetTagString(patient.AddressLine2));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTADDRESSLINE3]", GetTagString(patient.AddressLine3));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTADDRESSPOSTCODE]", GetTagString(patient.AddressPostcode));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTADDRESSTOWN]", GetTagString(patient.AddressTown));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTADDRESSFULL]", GetTagString(patient.PatientAddress));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTADDRESSCOUNTRY]", GetTagString(patient.AddressCountryDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTADULTPAEDIATRIC]", GetTagString(patient.AdultPaediatricDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCARERNAME]", GetTagString(patient.CarerName));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCARERTELEPHONENUMBER]", GetTagString(patient.CarerTelephoneNumber));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCARERTRELATIONSHIP]", GetTagString(patient.CarerTypeDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCOMMENTS]", GetTagString(patient.Comments));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCONSENT]", GetTagBooleanYesOrNo(patient.IsConsentObtained));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCONSENTCARERREASON]", GetTagString(patient.PatientConsentNotObtainedReason));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCONSENTTYPE]", GetTagString(patient.ConsentObtainedDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCONTACTABLEBYEMAIL]", GetTagBooleanYesOrNo(patient.IsContactableByEmail));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCONTACTABLEBYSMS]", GetTagBooleanYesOrNo(patient.IsContactableBySms));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCONTACTMETHOD]", GetTagString(patient.ContactMethodDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTCONTACTNUMBER]", GetTagString(patient.ContactNumber));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTDATEOFBIRTH]", GetTagString(patient.DateOfBirth.ToString("dd/MM/yyyy")));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTEMAILADDRESS]", GetTagString(patient.EmailAddress));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTFIRSTNAME]", GetTagString(patient.FirstName));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTGENDER]", GetTagString(patient.Gender));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTGENDERDESCRIPTION]", GetTagString(patient.GenderDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTHCPNAME]", GetTagString(patient.HcpName));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTHOSPITALNUMBER]", GetTagString(patient.PatientHospitalNumberFormatted));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTLANGUAGE]", GetTagString(patient.PrefferedLanguageDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTLASTNAME]", GetTagString(patient.LastName));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTMOBILENUMBER]", GetTagString(patient.MobileNumber));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTNAME]", GetTagString(patient.Name));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTSTATUS]", GetTagString(patient.PatientStatusDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTTELEPHONENUMBER]", GetTagString(patient.ContactNumber));
                rtxt.Rtf = rtxt.Rtf.Replace("[PATIENTTITLE]", GetTagString(patient.SalutationDescription));
                rtxt.Rtf = rtxt.Rtf.Replace("[PLASTICINVOICEADDRESS]", GetTagString(patient.DischargePlasticsSoldToOrganisationName));
                rtxt.Rtf = rtxt.Rtf.Replace("[PLASTICINVOICENUMBER]", GetTagString(patient.DischargePlasticsInvoiceNumber));
                rtxt.Rtf = rtxt.Rtf.Replace("[RECEIVINGHCPNAME]", GetTagString(patient.DischargeReceivingHcpName));
                rtxt.Rtf = rtxt.Rtf.Replace("[RECEIVINGTRUST]", GetTagString(patient.DischargeReceivingTrustName));
                rtxt.Rtf = rtxt.Rtf.Replace("[RECEIVINGTRUSTADDRESS]", GetTagString(patient.DischargeReceivingTrustAddress));
                rtxt.Rtf = rtxt.Rtf.Replace("[REFERRINGHCPNAME]", GetTagString(patient.DischargeReferringHcpName));
                rtxt.Rtf = rtxt.Rtf.Replace("[REFERRINGHOSPITAL]", GetTagString(patient.DischargeReferringHospitalName));
                rtxt.Rtf = rtxt.Rtf.Replace("[REFERRINGHOSPITALADDRESS]", GetTagString(patient.DischargeReferringHospitalAddress));
                rtxt.Rtf = rtxt.Rtf.Replace("[REFERRINGTRUST]", GetTagString(patient.DischargeReferringTrustName));
                rtxt.Rtf = rtxt.Rtf.Replace("[REFERRINGTRUSTADDRESS]", GetTagString(patient.DischargeReferringTrustAddress));
                rtxt.Rtf = rtxt.Rtf.Replace("[REGISTRATIONDATE]", GetTagString(patient.DischargeRegistrationDateText));
                rtxt.Rtf = rtxt.Rtf.Replace("[REGISTRATIONDELIVERYINSTRUCTIONS]", GetTagString(patient.DischargeDeliveryInstructions));
                rtxt.Rtf = rtxt.Rtf.Replace("[NONINVENTORYPRODUCTS]", GetTagString(patient.DischargeNonInventoryProducts));
                // Tags not handled in this method, such as [FEEDSOLDTO] or [RECEIVINGHCPEMAIL],
                // are left in the output as literal text.
                rtxt.Rtf = rtxt.Rtf.Replace("[REQUESTEDPRESCRIPTIONFROMGP]", GetTagBooleanYesOrNo(patient.DischargeIsRequestedPrescriptionFromGP));

                // Nine fragments, each built as a header group with one row per item and a closing
                // \pard\par}.
                StringBuilder addressTabFullAddress = new StringBuilder();
                StringBuilder feedTabFullFeed = new StringBuilder();
                StringBuilder feedOnlyTabFeedOnly = new StringBuilder();
                StringBuilder plasticAncillaryTabPlasticAncillary = new StringBuilder();
                StringBuilder plasticAncillaryOnlyTabPlasticAncillaryOnly = new StringBuilder();
                StringBuilder pumpTabPump = new StringBuilder();
                StringBuilder pumpOnlyTabPumpOnly = new StringBuilder();
                StringBuilder productAddressTabProductType = new StringBuilder();
                StringBuilder productNoAddressTabProductType = new StringBuilder();

                addressTabFullAddress.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx3000\cellx10000\intbl " + "Type" + @"\cell " + "Address" + @"\cell\row ");
                feedOnlyTabFeedOnly.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx7000\intbl " + "Product" + @"\cell" + @"\row ");
                feedTabFullFeed.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx4000\cellx6000\cellx9000\intbl " + "Product" + @"\cell " + "Singles" + @"\cell " + "Address" + @"\cell " + @"\row ");
                plasticAncillaryOnlyTabPlasticAncillaryOnly.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx7000\intbl " + "Product" + @"\cell" + @"\row ");
                plasticAncillaryTabPlasticAncillary.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx4000\cellx5000\cellx8000\cellx10000\intbl " + "Product" + @"\cell " + " Quantity" + @"\cell " + "Frequency" + @"\Cell " + " Address" + @"\cell " + @"\row ");
                pumpOnlyTabPumpOnly.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx7000\intbl " + "Product" + @"\cell" + @"\row ");
                pumpTabPump.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx4000\cellx6000\cellx7000\cellx10000\intbl " + "Product" + @"\cell " + "Serial" + @"\cell " + "Date" + @"\cell " + "Address" + @"\cell " + @"\row ");
                productNoAddressTabProductType.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx7000\intbl " + "Product" + @"\cell" + @"\row ");
                productAddressTabProductType.AppendLine("{\\rtf1\\ansi " + "\\par " + @"\trowd\cellx2000\cellx7000\cellx10000\intbl " + "Type" + @"\cell " + "Product" + @"\cell " + "Address" + @"\cell " + @"\row ");

                // One address row per entry, with the same cell edges as the address header.
                foreach (PatientAddress patientAddress in patient.Addresses.Values)
                {
                    addressTabFullAddress.AppendLine(@"\trowd\cellx3000\cellx10000\intbl " + patientAddress.AddressTypeDescription + " \\cell " + patientAddress.FullAddress.ToString() + " \\cell " + @"\row");
                }
                // FeedCasesPerMonth.Value must be set on every feed product, or the letter fails.
                foreach (PatientProduct patientProduct in patient.Products.Values.Where(p => p.ProductTypeId == ListManager.ProductTypeIdFeed))
                {
                    feedOnlyTabFeedOnly.AppendLine(@"\trowd\cellx7000\intbl " + patientProduct.ProductDescription + " " + @"\cell" + @"\row");

                    feedTabFullFeed.AppendLine(@"\trowd\cellx4000\cellx6000\cellx9000\intbl " + patientProduct.ProductDescription + " " + @"\cell " + patientProduct.FeedCasesPerMonth.Value.ToString() + @" \cell " + patientProduct.PatientAddressTypeDescription + " " + @"\cell " + @"\row");
                }
                // Ancillary and plastic products require PlasticQuantity to have a value.
                foreach (PatientProduct patientProduct in patient.Products.Values.Where(p => p.ProductTypeId == ListManager.ProductTypeIdAncillary || p.ProductTypeId == ListManager.ProductTypeIdPlastic))
                {
                    plasticAncillaryOnlyTabPlasticAncillaryOnly.AppendLine(@"\trowd\cellx7000\intbl " + patientProduct.ProductDescription + " " + @"\cell" + @"\row");
                    plasticAncillaryTabPlasticAncillary.AppendLine(@"\trowd\cellx4000\cellx5000\cellx8000\cellx10000\intbl " + patientProduct.ProductDescription + " " + @"\cell " + patientProduct.PlasticQuantity.Value.ToString() + @" \cell " + patientProduct.PlasticProductFrequencyTypeDescription + @" \cell " + patientProduct.PatientAddressTypeDescription + " " + @"\cell " + @"\row");
                }
                // Pump rows use the serial number and the delivery date text.
                foreach (PatientProduct patientProduct in patient.Products.Values.Where(p => p.ProductTypeId == ListManager.ProductTypeIdPump))
                {
                    pumpOnlyTabPumpOnly.AppendLine(@"\trowd\cellx7000\intbl " + patientProduct.ProductDescription + " " + @"\cell" + @"\row");
                    pumpTabPump.AppendLine(@"\trowd\cellx4000\cellx6000\cellx7000\cellx10000\intbl " + patientProduct.ProductDescription + " " + @"\cell " + patientProduct.PumpSerialNumber + " \\cell " + patientProduct.PumpDeliveryDateText + " \\cell " + patientProduct.PatientAddressTypeDescription + " " + @"\cell " + @"\row");
                }
                // Every product is listed, and its type id must be a key of ProductTypeList.
                foreach (PatientProduct patientProduct in patient.Products.Values)
                {
                    productNoAddressTabProductType.AppendLine(@"\trowd\cellx7000\intbl " + patientProduct.ProductDescription + " " + @"\cell" + @"\row");
                    productAddressTabProductType.AppendLine(@"\trowd\cellx2000\cellx7000\cellx10000\intbl " + ListManager.ProductTypeList[patientProduct.ProductTypeId].ProductTypeDescription + " \\cell " + patientProduct.ProductDescription + " \\cell " + patientProduct.PatientAddressTypeDescription + " " + @"\cell " + @"\row");
                }

                // Closes each fragment's group before it is inserted.
                addressTabFullAddress.Append("\\pard\\par} ");
                feedOnlyTabFeedOnly.Append("\\pard\\par} ");
                feedTabFullFeed.Append("\\pard\\par} ");
                plasticAncillaryOnlyTabPlasticAncillaryOnly.Append("\\pard\\par} ");
                plasticAncillaryTabPlasticAncillary.Append("\\pard\\par} ");
                pumpOnlyTabPumpOnly.Append("\\pard\\par} ");
                pumpTabPump.Append("\\pard\\par} ");
                productNoAddressTabProductType.Append("\\pard\\par} ");
                productAddressTabProductType.Append("\\pard\\par} ");

                // Each table insert sets Rtf again, so the control parses the combined document
                // after every table is added.
                rtxt.Rtf = rtxt.Rtf.Replace("[ADDITIONALADDRESSFULL]", GetTagString(addressTabFullAddress.ToString()));
                rtxt.Rtf = rtxt.Rtf.Replace("[FEED]", GetTagString(feedTabFullFeed.ToString()));
                rtxt.Rtf = rtxt.Rtf.Replace("[FEEDONLY]", GetTagString(feedOnlyTabFeedOnly.ToString()));
                rtxt.Rtf = rtxt.Rtf.Replace("[PLASTICANCILLARY]", GetTagString(plasticAncillaryTabPlasticAncillary.ToString()));
                rtxt.Rtf = rtxt.Rtf.Replace("[PLASTICANCILLARYONLY]", GetTagString(plasticAncillaryOnlyTabPlasticAncillaryOnly.ToString()));
                rtxt.Rtf = rtxt.Rtf.Replace("[PUMP]", GetTagString(pumpTabPump.ToString()));
                rtxt.Rtf = rtxt.Rtf.Replace("[PUMPONLY]", GetTagString(pumpOnlyTabPumpOnly.ToString()));
                rtxt.Rtf = rtxt.Rtf.Replace("[PRODUCT]", GetTagString(productAddressTabProductType.ToString()));
                rtxt.Rtf = rtxt.Rtf.Replace("[PRODUCTONLY]", GetTagString(productNoAddressTabProductType.ToString()));

                // Save Replaced File
                rtxt.SaveFile(ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + tempFileName + ".rtf", RichTextBoxStreamType.RichText);

                // Reads back the file the control has just saved. This is the data the method
                // returns.
                fileContents = File.ReadAllBytes(ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + tempFileName + ".rtf");
            }
            catch (Exception ex)
            {
                // Passes the failure to ExceptionHandler before rethrowing. The copy is still
                // removed in finally.
                ExceptionHandler.ProcessException(ex);
                throw ex;
            }
            finally
            {
                // The copy is removed whether or not the filling succeeded.
                if (File.Exists(ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + tempFileName + ".rtf"))
                {
                    File.Delete(ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + tempFileName + ".rtf");
                }
            }

            // Returned after finally has deleted the file, because the bytes were already read
            // into memory.
            return fileContents;
        }

        /// <summary>
        /// Maps null or empty to one space and returns any other text unchanged. For example, null
        /// gives " " and "Smith" gives "Smith".
        /// </summary>
        private static string GetTagString(string content)
        {
            if (!string.IsNullOrEmpty(content))
            {
                return content;
            }
            else
            {
                return " ";
            }
        }

        /// <summary>
        /// Three-way mapping of a nullable bool: null gives an empty string, false gives No, and
        /// true gives Yes.
        /// </summary>
        private static string GetTagBooleanYesOrNo(bool? content)
        {
            if (content != null)
            {
                if (content == false)
                {
                    return "No";
                }
                else
                {
                    return "Yes";
                }
            }
            else
            {
                return "";
            }
        }

        private static string GetTagDate(DateTime? content)
        {
            if (content != null)
            {
                return content.Value.ToString("dd/MM/yyyy");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Runs the query text through LookupDataProvider, unlike CrmExecuteDatasetQuery, which
        /// uses the CRM reader provider.
        /// </summary>
        public static DataSet ExecuteDatasetQuery(string query)
        {
            return LookupDataProvider.ExecuteDatasetQuery(query);
        }

        /// <summary>
        /// Returns the provider's single-value result as a string, forwarding the query text
        /// unchanged.
        /// </summary>
        public static string ExecuteScalarQuery(string query)
        {
            return LookupDataProvider.ExecuteScalarQuery(query);
        }
    }
}
