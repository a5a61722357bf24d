/*
 * Exercises reference-data maintenance one table at a time. Each test saves entities through
 * LookupManagement, or inserts rows with Sql where no save is used. It then checks the id written
 * back onto the entity, the ListManager caches and the search and get methods, and usually ends
 * with a delete. Descriptions, shortcodes and e-mail addresses go through Unique or a new GUID,
 * because saves reject a value already in use. The last two tests cover failures: a value in use
 * raises UserException with a specific message, and saving under an id no row has raises
 * ApplicationException with a generic message.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;
using static ERegistration.Tests.TestHost;

namespace ERegistration.Tests
{
    /// <summary>
    /// Reference data maintenance through LookupManagement and ListManager, with the
    /// session user as the audit user.
    /// </summary>
    public class LookupTests
    {
        /// <summary>
        /// The message carried by every failing save in the missing-record test, and by linking a
        /// patient to a deleted message board.
        /// </summary>
        private const string Generic = "The system was unable to process your last request.";
        /// <summary>
        /// Static, so every test in the class uses the same id; D01 checks it comes back as
        /// ModifiedBy, and D08 passes it explicitly.
        /// </summary>
        private static readonly string UserId = Guid.NewGuid().ToString();

        public LookupTests()
        {
            // Runs first so HttpContext.Current has a session to hold the user set on the next
            // line.
            TestHost.NewContext();
            HttpContext.Current.Session["user"] = new User { UserId = UserId };
        }

        [Fact]
        public void D01_AddressTypesAreSavedCachedAndDeleted()
        {
            var a = new AddressType { AddressTypeDescription = Unique("Billing"), AddressTypeShortcode = Unique("B"), IsActive = true };
            var b = new AddressType { AddressTypeDescription = Unique("Holiday"), AddressTypeShortcode = Unique("HO"), IsActive = true };
            LookupManagement.AddressTypeSave(a);
            LookupManagement.AddressTypeSave(b);
            // The save writes the new id back onto the entity, and the cached list holds it with
            // no explicit refresh.
            Assert.Contains(a.AddressTypeId, ListManager.AddressTypeList.Keys);
            Assert.Contains(b.AddressTypeId, LookupManagement.AddressTypeSearch(true).Keys);
            // ModifiedBy is the session user's id.
            Assert.Equal(UserId, LookupManagement.AddressTypeGet(a.AddressTypeId).ModifiedBy);

            // Deleting removes both the row and the cache entry; Get then returns null instead of
            // throwing.
            LookupManagement.AddressTypeDelete(a.AddressTypeId);
            Assert.DoesNotContain(a.AddressTypeId, ListManager.AddressTypeList.Keys);
            Assert.Null(LookupManagement.AddressTypeGet(a.AddressTypeId));
        }

        [Fact]
        public void D02_DeliveryOptionsAreSavedAndListed()
        {
            var a = new DeliveryOption { DeliveryOptionDescription = Unique("Weekly"), DeliveryOptionShortcode = Unique("WK"), DeliveryOptionNotes = "Mondays", IsActive = true };
            // Saved inactive to show how the two delivery lists differ.
            var b = new DeliveryOption { DeliveryOptionDescription = Unique("Monthly"), DeliveryOptionShortcode = Unique("MO"), IsActive = false };
            LookupManagement.DeliveryOptionSave(a);
            LookupManagement.DeliveryOptionSave(b);
            Assert.Equal("Mondays", ListManager.DeliveryOptionList[a.DeliveryOptionId].DeliveryOptionNotes);
            // DeliveryOptionList holds only active options, while DeliveryOptionAllList and
            // DeliveryOptionAllSearch include inactive ones.
            Assert.DoesNotContain(b.DeliveryOptionId, ListManager.DeliveryOptionList.Keys);
            Assert.False(ListManager.DeliveryOptionAllList[b.DeliveryOptionId].IsActive);
            Assert.Contains(b.DeliveryOptionId, LookupManagement.DeliveryOptionAllSearch().Keys);

            // Saving again with the id now set updates the row, and the active list picks it up.
            b.IsActive = true;
            LookupManagement.DeliveryOptionSave(b);
            Assert.True(LookupManagement.DeliveryOptionGet(b.DeliveryOptionId).IsActive);
            Assert.Contains(b.DeliveryOptionId, ListManager.DeliveryOptionList.Keys);

            // A fresh GUID used as the trust id; no trust row is created for it.
            string trustId = Guid.NewGuid().ToString();
            LookupManagement.TrustDeliveryOptionSave(a.DeliveryOptionId, trustId, false);
            // The trust sees only option a, the one linked to it.
            Assert.Equal(new[] { a.DeliveryOptionId }, LookupManagement.DeliveryOptionSearchBasedonTrust(trustId).Keys);
        }

        [Fact]
        public void D03_NurseFormTypesAreSavedCachedAndDeleted()
        {
            var a = new NurseFormType { NurseFormTypeDescription = Unique("Review"), NurseFormTypeShortcode = Unique("RV"), IsActive = true };
            var b = new NurseFormType { NurseFormTypeDescription = Unique("Visit"), NurseFormTypeShortcode = Unique("VS"), IsActive = true };
            LookupManagement.NurseFormTypeSave(a);
            LookupManagement.NurseFormTypeSave(b);
            Assert.Contains(a.NurseFormTypeId, ListManager.NurseFormTypeList.Keys);
            Assert.Equal(b.NurseFormTypeShortcode, LookupManagement.NurseFormTypeGet(b.NurseFormTypeId).NurseFormTypeShortcode);

            // After the delete the id is gone from both the cache and a search with a null
            // argument.
            LookupManagement.NurseFormTypeDelete(b.NurseFormTypeId);
            Assert.DoesNotContain(b.NurseFormTypeId, ListManager.NurseFormTypeList.Keys);
            Assert.DoesNotContain(b.NurseFormTypeId, LookupManagement.NurseFormTypeSearch(null).Keys);
        }

        [Fact]
        public void D04_SystemNotificationContactsAreSavedFoundAndDeleted()
        {
            // Spaces are stripped from the Unique value before it becomes the local part of an
            // address.
            string first = Unique("first").Replace(" ", "") + "@example.org", second = Unique("second").Replace(" ", "") + "@example.org";
            LookupManagement.SystemNotificationContactSave(new SystemNotificationContact { ContactInfo = first, Type = "E", IsActive = true });
            LookupManagement.SystemNotificationContactSave(new SystemNotificationContact { ContactInfo = second, Type = "E", IsActive = false });
            // A null filter returns inactive contacts as well; the search with true below leaves
            // the inactive second one out.
            var all = LookupManagement.SystemNotificationContactSearch(null).Values;
            SystemNotificationContact a = all.Single(c => c.ContactInfo == first);
            Assert.Contains(all, c => c.ContactInfo == second && !c.IsActive);
            Assert.DoesNotContain(LookupManagement.SystemNotificationContactSearch(true).Values, c => c.ContactInfo == second);
            Assert.Equal("E", LookupManagement.SystemNotificationContactGet(a.SystemNotificationContactId).Type);

            // After the delete, Get returns null.
            LookupManagement.SystemNotificationContactDelete(a.SystemNotificationContactId);
            Assert.Null(LookupManagement.SystemNotificationContactGet(a.SystemNotificationContactId));
        }

        [Fact]
        public void D05_LettersAreSavedGivenToTrustsAndDeleted()
        {
            // Both trusts belong to the same contract, so access searches by contract see two
            // trusts.
            string contractId = Guid.NewGuid().ToString(), trustA = NewTrust(Unique("Trust A"), contractId), trustB = NewTrust(Unique("Trust B"), contractId);
            var a = new Letter { LetterDescription = Unique("Welcome"), ContractId = contractId, IsActive = true };
            var b = new Letter { LetterDescription = Unique("Discharge"), ContractId = contractId, IsActive = true };
            LookupManagement.LetterSave(a);
            LookupManagement.LetterSave(b);
            // Each save gets its own template auto number.
            Assert.NotEqual(a.LetterTemplateAutoNumber, b.LetterTemplateAutoNumber);
            Assert.Equal(2, LookupManagement.LetterSearch(new LetterSearch { ContractId = contractId }).Count);
            Assert.Equal(a.LetterTemplateAutoNumber, LookupManagement.LetterGet(a.LetterId).LetterTemplateAutoNumber);

            LookupManagement.LetterAccessSave(a.LetterId, trustA, false);
            // With true only trusts granted access are returned; with null every trust of the
            // contract is returned, here two.
            DataSet access = LookupManagement.LetterAccessSearch(a.LetterId, contractId, true);
            Assert.Equal(trustA, access.Tables[0].Rows.Cast<DataRow>().Single()["TrustId"]);
            Assert.Equal(2, LookupManagement.LetterAccessSearch(a.LetterId, contractId, null).Tables[0].Rows.Count);
            // Refreshed before reading so the cached letter carries its trust ids.
            ListManager.RefreshLettersList();
            Assert.Equal(new[] { trustA }, ListManager.LetterList[a.LetterId].TrustIds);

            // Clearing removes every trust link of the letter.
            LookupManagement.LetterAccessClear(a.LetterId);
            Assert.Equal(0, LookupManagement.LetterAccessSearch(a.LetterId, contractId, true).Tables[0].Rows.Count);
            // Deleting b takes it out of the cache as well as the table.
            LookupManagement.LetterDelete(b.LetterId);
            Assert.DoesNotContain(b.LetterId, ListManager.LetterList.Keys);
            Assert.Null(LookupManagement.LetterGet(b.LetterId));
        }

        [Fact]
        public void D06_LetterTagsAreSavedInTheirCategoryAndDeleted()
        {
            // The category is inserted with Sql, its shortcode stored without brackets.
            string categoryId = Guid.NewGuid().ToString(), shortcode = Unique("CAT").Replace(" ", "");
            Sql("INSERT INTO LetterTagCategory (LetterTagCategoryId, LetterTagCategoryDescription, LetterTagCategoryShortcode) VALUES (@p0, @p1, @p2)",
                categoryId, Unique("Patient"), shortcode);
            // Search returns shortcodes wrapped in square brackets: a stored "ABC" comes back as
            // "[ABC]".
            Assert.Equal("[" + shortcode + "]", LookupManagement.LetterTagCategorySearch()[categoryId].LetterTagCategoryShortcode);
            string first = Unique("FIRST").Replace(" ", ""), second = Unique("SECOND").Replace(" ", "");
            // Tags are saved with bare shortcodes and likewise come back bracketed.
            LookupManagement.LetterTagSave(categoryId, first, "First name");
            LookupManagement.LetterTagSave(categoryId, second, "Last name");
            var tags = LookupManagement.LetterTagSearch().Values.Where(t => t.LetterTagCategoryId == categoryId).ToList();
            Assert.Equal(new[] { "[" + first + "]", "[" + second + "]" }, tags.Select(t => t.LetterTagShortcode).OrderBy(s => s));

            // The bracketed shortcode picks which tag to delete.
            LookupManagement.LetterTagDelete(tags.Single(t => t.LetterTagShortcode == "[" + first + "]").LetterTagId);
            // Refreshed so the cache reflects the delete; one tag is left in the category.
            ListManager.RefreshLetterTagsList();
            Assert.Single(ListManager.LetterTagList.Values, t => t.LetterTagCategoryId == categoryId);
        }

        [Fact]
        public void D08_SystemQuickTipsAreEdited()
        {
            string a = Guid.NewGuid().ToString(), b = Guid.NewGuid().ToString(), codeA = Unique("TIPA"), codeB = Unique("TIPB");
            // Two tips are inserted with the description "old"; the saves below change only the
            // descriptions.
            Sql("INSERT INTO SystemQuickTip (SystemQuickTipId, SystemQuickTipShortcode, SystemQuickTipDescription, DateModified) VALUES (@p0, @p1, 'old', NOW()), (@p2, @p3, 'old', NOW())",
                a, codeA, b, codeB);
            LookupManagement.SystemQuickTipSave(new SystemQuickTip { SystemQuickTipId = a, SystemQuickTipDescription = "Tip one" }, UserId);
            LookupManagement.SystemQuickTipSave(new SystemQuickTip { SystemQuickTipId = b, SystemQuickTipDescription = "Tip two" }, UserId);
            // The tip cache is keyed by shortcode and is refreshed before the new descriptions are
            // read.
            ListManager.RefreshSystemQuickTipsList();
            Assert.Equal("Tip one", ListManager.SystemQuickTips[codeA].SystemQuickTipDescription);
            Assert.Equal("Tip two", ListManager.SystemQuickTips[codeB].SystemQuickTipDescription);
        }

        [Fact]
        public void D09_NurseManagersAreSavedFoundByNameAndDeleted()
        {
            string surname = Unique("Lee");
            // Both managers share the tagged surname, and each gets its own GUID address because a
            // repeated e-mail address is rejected.
            var a = new NurseManager { NurseManagerFirstName = "Ann", NurseManagerLastName = surname, NurseManagerEmailAddress = Guid.NewGuid() + "@example.org", IsActive = true };
            var b = new NurseManager { NurseManagerFirstName = "Bob", NurseManagerLastName = surname, NurseManagerEmailAddress = Guid.NewGuid() + "@example.org", IsActive = true };
            LookupManagement.NurseManagerSave(a);
            LookupManagement.NurseManagerSave(b);
            // A Name search on the surname finds both.
            Assert.Equal(2, LookupManagement.NurseManagerSearch(new NurseManagerSearch { Name = surname }).Count);
            Assert.Contains(b.NurseManagerId, ListManager.NurseManagerList.Keys);
            Assert.Equal(a.NurseManagerEmailAddress, LookupManagement.NurseManagerGet(a.NurseManagerId).NurseManagerEmailAddress);

            LookupManagement.NurseManagerDelete(a.NurseManagerId);
            Assert.DoesNotContain(a.NurseManagerId, ListManager.NurseManagerList.Keys);
        }

        [Fact]
        public void D10_MessageBoardsAreShownToTrustsAcknowledgedAndDeleted()
        {
            string contractId = Guid.NewGuid().ToString(), trustA = NewTrust(Unique("Trust A"), contractId), trustB = NewTrust(Unique("Trust B"), contractId);
            // a is tied to the contract; b is global, shown as a ticker, and has no contract.
            var a = new MessageBoard { MessageBoardTitle = Unique("Closure"), MessageBoardContents = "Closed on Friday", ContractId = contractId };
            var b = new MessageBoard { MessageBoardTitle = Unique("News"), MessageBoardContents = "New products", IsGlobal = true, IsTicker = true };
            LookupManagement.MessageBoardSave(a);
            LookupManagement.MessageBoardSave(b);
            Assert.True(LookupManagement.MessageBoardSearch()[b.MessageBoardId].IsTicker);
            Assert.Equal(contractId, LookupManagement.MessageBoardGet(a.MessageBoardId).ContractId);

            // Links a to trust B only.
            LookupManagement.MessageBoardTrustSave(a.MessageBoardId, trustB, false);
            // With false the search returns the contract's trusts not linked to the board, here
            // trust A.
            DataSet trusts = LookupManagement.MessageBoardTrustSearch(a.MessageBoardId, contractId, false);
            Assert.Equal(trustA, trusts.Tables[0].Rows.Cast<DataRow>().Single()["TrustId"]);
            // After a refresh the cached board lists trust B as its one trust.
            ListManager.RefreshMessageBoardsList();
            Assert.Equal(new[] { trustB }, ListManager.MessageBoardList[a.MessageBoardId].TrustIds);

            // Linking a patient works while the board exists; after the delete the same call
            // throws ApplicationException with the generic text.
            LookupManagement.PatientMessageBoardSave(Guid.NewGuid().ToString(), a.MessageBoardId);
            LookupManagement.MessageBoardDelete(a.MessageBoardId);
            Assert.Null(LookupManagement.MessageBoardGet(a.MessageBoardId));
            var ex = Assert.Throws<ApplicationException>(() => LookupManagement.PatientMessageBoardSave(Guid.NewGuid().ToString(), a.MessageBoardId));
            Assert.Equal(Generic, ex.Message);
        }

        [Fact]
        public void D11_DispensingOptionsAreSavedCachedAndDeleted()
        {
            var a = new DispensingOption { DispensingOptionDescription = Unique("Pharmacy"), DispensingOptionShortcode = Unique("PH"), IsActive = true };
            var b = new DispensingOption { DispensingOptionDescription = Unique("Home"), DispensingOptionShortcode = Unique("HD"), IsActive = true };
            LookupManagement.DispensingOptionSave(a);
            LookupManagement.DispensingOptionSave(b);
            Assert.Contains(a.DispensingOptionId, ListManager.DispensingOptionList.Keys);
            Assert.Equal(b.DispensingOptionDescription, LookupManagement.DispensingOptionGet(b.DispensingOptionId).DispensingOptionDescription);

            LookupManagement.DispensingOptionDelete(a.DispensingOptionId);
            Assert.DoesNotContain(a.DispensingOptionId, ListManager.DispensingOptionList.Keys);
        }

        [Fact]
        public void D12_InvoiceAddressesAreLinkedToATrustAndFlagged()
        {
            string a = Guid.NewGuid().ToString(), b = Guid.NewGuid().ToString(), trustId = Guid.NewGuid().ToString(), department = Unique("Dietetics");
            // Two invoice addresses with the same tagged department and no trust, inserted
            // directly.
            Sql("INSERT INTO InvoiceAddress (InvoiceAddressId, OrganisationName, DepartmentName, DateCreated, DateModified) VALUES (@p0, 'Org', @p2, NOW(), NOW()), (@p1, 'Org', @p2, NOW(), NOW())",
                a, b, department);
            // Before linking, a is listed as having no trust.
            Assert.Contains(a, LookupManagement.InvoiceAddressWithNoTrustSearch().Keys);

            LookupManagement.InvoiceAddressSave(a, trustId);
            LookupManagement.InvoiceAddressSave(b, trustId);
            // Only b is flagged as a feed address.
            LookupManagement.InvoiceAddressSaveForCytebexFeedAddress(b, true);
            Assert.Equal(2, LookupManagement.InvoiceAddressSearch(new InvoiceAddressSearch { TrustId = trustId }).Count);
            // Linking a to the trust takes it off the no-trust list.
            Assert.DoesNotContain(a, LookupManagement.InvoiceAddressWithNoTrustSearch().Keys);
            // Refreshed so the cached search and the feed list reflect the links and the flag.
            ListManager.RefreshInvoiceAddressList();
            // The tagged department matches only the two rows inserted here.
            Assert.Equal(2, ListManager.SearchInvoiceAddresses(new InvoiceAddressSearch { DepartmentName = department }).Count());
            Assert.Contains(b, ListManager.CytebexFeedInvoiceAddressList.Keys);
            Assert.DoesNotContain(a, ListManager.CytebexFeedInvoiceAddressList.Keys);
        }

        [Fact]
        public void D13_SoldTosAreLinkedToATrustAndFlagged()
        {
            string a = Guid.NewGuid().ToString(), b = Guid.NewGuid().ToString(), trustId = Guid.NewGuid().ToString(), department = Unique("Stores");
            // Same shape as the invoice address test, but here a is flagged instead of b.
            Sql("INSERT INTO SoldTo (SoldToId, OrganisationName, DepartmentName, DateCreated, DateModified) VALUES (@p0, 'Org', @p2, NOW(), NOW()), (@p1, 'Org', @p2, NOW(), NOW())",
                a, b, department);
            // b has no trust until it is linked below.
            Assert.Contains(b, LookupManagement.SoldToWithNoTrustSearch().Keys);

            LookupManagement.SoldToSave(a, trustId);
            LookupManagement.SoldToSave(b, trustId);
            LookupManagement.SoldToSaveForCytebexFeedAddress(a, true);
            Assert.Equal(2, LookupManagement.SoldToSearch(new SoldToSearch { TrustId = trustId }).Count);
            ListManager.RefreshSoldToList();
            Assert.Equal(2, ListManager.SearchSoldTos(new SoldToSearch { DepartmentName = department }).Count());
            Assert.Contains(a, ListManager.CytebexFeedSoldToList.Keys);
            Assert.DoesNotContain(b, ListManager.CytebexFeedSoldToList.Keys);
        }

        [Fact]
        public void D14_JobTitlesAreSavedCachedAndDeleted()
        {
            var a = new JobTitle { JobTitleDescription = Unique("Dietitian"), JobTitleShortcode = Unique("DT"), IsActive = true };
            var b = new JobTitle { JobTitleDescription = Unique("Nurse"), JobTitleShortcode = Unique("NS"), IsActive = true };
            LookupManagement.JobTitleSave(a);
            LookupManagement.JobTitleSave(b);
            Assert.Contains(b.JobTitleId, ListManager.JobTitleList.Keys);
            Assert.Equal(a.JobTitleShortcode, LookupManagement.JobTitleGet(a.JobTitleId).JobTitleShortcode);

            LookupManagement.JobTitleDelete(b.JobTitleId);
            Assert.DoesNotContain(b.JobTitleId, ListManager.JobTitleList.Keys);
        }

        [Fact]
        public void D15_LanguagesAreSavedCachedAndDeleted()
        {
            var a = new Language { LanguageDescription = Unique("Welsh"), LanguageShortcode = Unique("CY"), IsActive = true };
            var b = new Language { LanguageDescription = Unique("Polish"), LanguageShortcode = Unique("PL"), IsActive = true };
            LookupManagement.LanguageSave(a);
            LookupManagement.LanguageSave(b);
            Assert.Contains(a.LanguageId, ListManager.LanguageList.Keys);
            Assert.Equal(b.LanguageDescription, LookupManagement.LanguageGet(b.LanguageId).LanguageDescription);

            LookupManagement.LanguageDelete(a.LanguageId);
            Assert.DoesNotContain(a.LanguageId, ListManager.LanguageList.Keys);
        }

        [Fact]
        public void D16_UserGuidesAreFiledGivenToRolesAndDeleted()
        {
            var folder = new UserGuideFolder { UserGuideFolderName = Unique("Training"), IsActive = true };
            var other = new UserGuideFolder { UserGuideFolderName = Unique("Forms"), IsActive = true };
            // Both folders are saved before the guides so the guides have a folder id.
            LookupManagement.UserGuideFolderSave(folder);
            LookupManagement.UserGuideFolderSave(other);
            Assert.Contains(other.UserGuideFolderId, ListManager.UserGuideFolderList.Keys);

            var a = new UserGuide { UserGuideDescription = Unique("Ordering"), UserGuideInformation = "How to order", UserGuideFolderId = folder.UserGuideFolderId, IsActive = true };
            var b = new UserGuide { UserGuideDescription = Unique("Registering"), UserGuideInformation = "How to register", UserGuideFolderId = folder.UserGuideFolderId, IsActive = true };
            LookupManagement.UserGuideSave(a);
            LookupManagement.UserGuideSave(b);
            // Each guide gets its own auto number.
            Assert.NotEqual(a.UserGuideAutoNumber, b.UserGuideAutoNumber);
            Assert.Equal("How to order", LookupManagement.UserGuideGet(a.UserGuideId).UserGuideInformation);
            // A description search finds only the guide with that exact tagged description.
            Assert.Single(LookupManagement.UserGuideSearch(new UserGuideSearch { UserGuideDescription = b.UserGuideDescription }));

            // Any role will do; the first listed is taken.
            string roleId = ListManager.RoleList.Values.First().RoleId;
            LookupManagement.UserGuideRoleSave(a.UserGuideId, roleId, false);
            // With true the search returns the role linked to the guide.
            Assert.Equal(roleId, LookupManagement.UserGuideRoleSearch(a.UserGuideId, true).Tables[0].Rows[0]["RoleId"]);
            // Moves b into the other folder; the cached guide shows the move without a refresh.
            LookupManagement.UserGuideFolderUpdate(b.UserGuideId, other.UserGuideFolderId);
            Assert.Equal(new[] { roleId }, ListManager.UserGuideList[a.UserGuideId].RoleIds);
            Assert.Equal(other.UserGuideFolderId, ListManager.UserGuideList[b.UserGuideId].UserGuideFolderId);

            // a is deleted before its folder, and b has already moved out, so the folder holds
            // neither guide when it is deleted.
            LookupManagement.UserGuideDelete(a.UserGuideId);
            LookupManagement.UserGuideFolderDelete(folder.UserGuideFolderId);
            Assert.DoesNotContain(a.UserGuideId, ListManager.UserGuideList.Keys);
            Assert.DoesNotContain(folder.UserGuideFolderId, ListManager.UserGuideFolderList.Keys);
        }

        [Fact]
        public void ADescriptionOrShortcodeInUseGivesTheUserMessage()
        {
            // One description is reused across many kinds of record. The first save of each kind
            // succeeds although other kinds already hold it, and only a second record of the same
            // kind is rejected.
            string d = Unique("Same");
            LookupManagement.AddressTypeSave(new AddressType { AddressTypeDescription = d, AddressTypeShortcode = Unique("A"), IsActive = true });
            Duplicate("address type already exists", () => LookupManagement.AddressTypeSave(new AddressType { AddressTypeDescription = d, AddressTypeShortcode = Unique("B"), IsActive = true }));
            var option = new DeliveryOption { DeliveryOptionDescription = Unique("Daily"), DeliveryOptionShortcode = Unique("D"), IsActive = true };
            LookupManagement.DeliveryOptionSave(option);
            // Here the repeat is caught by the shortcode, not the description.
            Duplicate("Delivery Schedule already exists", () => LookupManagement.DeliveryOptionSave(new DeliveryOption { DeliveryOptionDescription = Unique("Other"), DeliveryOptionShortcode = option.DeliveryOptionShortcode }));
            LookupManagement.NurseFormTypeSave(new NurseFormType { NurseFormTypeDescription = d, NurseFormTypeShortcode = Unique("N") });
            Duplicate("nurse form type already exists", () => LookupManagement.NurseFormTypeSave(new NurseFormType { NurseFormTypeDescription = d, NurseFormTypeShortcode = Unique("M") }));
            LookupManagement.LetterSave(new Letter { LetterDescription = d });
            Duplicate("letter already exists", () => LookupManagement.LetterSave(new Letter { LetterDescription = d }));
            string email = Guid.NewGuid() + "@example.org";
            LookupManagement.NurseManagerSave(new NurseManager { NurseManagerFirstName = "A", NurseManagerLastName = "B", NurseManagerEmailAddress = email });
            // Nurse managers are caught by a repeated e-mail address.
            Duplicate("same email address", () => LookupManagement.NurseManagerSave(new NurseManager { NurseManagerFirstName = "C", NurseManagerLastName = "D", NurseManagerEmailAddress = email }));
            LookupManagement.DispensingOptionSave(new DispensingOption { DispensingOptionDescription = d, DispensingOptionShortcode = Unique("P") });
            Duplicate("Dispensing Option already exists", () => LookupManagement.DispensingOptionSave(new DispensingOption { DispensingOptionDescription = d, DispensingOptionShortcode = Unique("Q") }));
            LookupManagement.JobTitleSave(new JobTitle { JobTitleDescription = d, JobTitleShortcode = Unique("J") });
            Duplicate("Job Title already exists", () => LookupManagement.JobTitleSave(new JobTitle { JobTitleDescription = d, JobTitleShortcode = Unique("K") }));
            LookupManagement.LanguageSave(new Language { LanguageDescription = d, LanguageShortcode = Unique("L") });
            Duplicate("Language already exists", () => LookupManagement.LanguageSave(new Language { LanguageDescription = d, LanguageShortcode = Unique("M") }));
            LookupManagement.UserGuideSave(new UserGuide { UserGuideDescription = d });
            Duplicate("user Guide already exists", () => LookupManagement.UserGuideSave(new UserGuide { UserGuideDescription = d }));
            LookupManagement.UserGuideFolderSave(new UserGuideFolder { UserGuideFolderName = d });
            Duplicate("user Guide folder already exists", () => LookupManagement.UserGuideFolderSave(new UserGuideFolder { UserGuideFolderName = d }));
        }

        /// <summary>
        /// Passes when the save throws UserException and its message contains the phrase anywhere.
        /// </summary>
        private static void Duplicate(string message, Action save)
        {
            Assert.Contains(message, Assert.Throws<UserException>(save).Message);
        }

        [Fact]
        public void SavingARecordThatIsNotThereGivesTheGenericMessage()
        {
            // A fresh GUID that no row has, given as the id in every save below.
            string missing = Guid.NewGuid().ToString();
            Action[] saves =
            {
                () => LookupManagement.AddressTypeSave(new AddressType { AddressTypeId = missing, AddressTypeDescription = Unique("X"), AddressTypeShortcode = Unique("X") }),
                () => LookupManagement.DeliveryOptionSave(new DeliveryOption { DeliveryOptionId = missing, DeliveryOptionDescription = Unique("X"), DeliveryOptionShortcode = Unique("X") }),
                () => LookupManagement.NurseFormTypeSave(new NurseFormType { NurseFormTypeId = missing, NurseFormTypeDescription = Unique("X"), NurseFormTypeShortcode = Unique("X") }),
                () => LookupManagement.LetterSave(new Letter { LetterId = missing, LetterDescription = Unique("X") }),
                () => LookupManagement.NurseManagerSave(new NurseManager { NurseManagerId = missing, NurseManagerFirstName = "X", NurseManagerLastName = "X", NurseManagerEmailAddress = Unique("X") }),
                () => LookupManagement.MessageBoardSave(new MessageBoard { MessageBoardId = missing, MessageBoardTitle = Unique("X") }),
                () => LookupManagement.DispensingOptionSave(new DispensingOption { DispensingOptionId = missing, DispensingOptionDescription = Unique("X"), DispensingOptionShortcode = Unique("X") }),
                () => LookupManagement.JobTitleSave(new JobTitle { JobTitleId = missing, JobTitleDescription = Unique("X"), JobTitleShortcode = Unique("X") }),
                () => LookupManagement.LanguageSave(new Language { LanguageId = missing, LanguageDescription = Unique("X"), LanguageShortcode = Unique("X") }),
                () => LookupManagement.UserGuideSave(new UserGuide { UserGuideId = missing, UserGuideDescription = Unique("X") }),
                () => LookupManagement.UserGuideFolderSave(new UserGuideFolder { UserGuideFolderId = missing, UserGuideFolderName = Unique("X") }),
            };
            // Every entity type fails the same way, with the generic text rather than a
            // UserException.
            foreach (Action save in saves)
            {
                Assert.Equal(Generic, Assert.Throws<ApplicationException>(save).Message);
            }
        }
    }
}
