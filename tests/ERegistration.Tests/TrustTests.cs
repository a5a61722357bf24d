/*
 * Checks trust lookups, the option lists attached to trusts, trust favourite products, the cached
 * reference lists and the in-memory directories, all through LookupManagement and ListManager
 * against the shared database. Rows that normally come from the CRM are inserted with
 * TestHost.Sql, and every name ends with the test's random tag, so a search or filter by that tag
 * sees only this test's rows among those left by earlier tests and runs. Before each test the
 * constructor opens a new request whose session holds a user with a fresh id. Where an assertion
 * reads one of ListManager's lists, the test first refreshes that list or clears its cache so the
 * rows it just inserted are included.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;
using static ERegistration.Tests.TestHost;

namespace ERegistration.Tests
{
    /// <summary>
    /// Trusts, their option lists, favourite products, the cached reference lists and directories.
    /// Trusts, ANAs, products, surgeries, pharmacies and hospitals come
    /// from the CRM, so the tests put their rows in with plain SQL.
    /// </summary>
    public class TrustTests
    {
        /// <summary>
        /// Eight lowercase hex characters from a new Guid. xUnit builds a new instance for each
        /// test, so each test gets its own tag and can filter on it with EndsWith or a search
        /// string.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Runs before every test, because xUnit makes a new instance per test.
        /// </summary>
        public TrustTests()
        {
            // The session user carries only a new UserId; no User row is written for it.
            TestHost.NewContext().Session["user"] = new User { UserId = Guid.NewGuid().ToString() };
        }

        private string NewAna(string firstName)
        {
            return Sql("INSERT INTO ANA (ANAId, ANAFirstName, ANALastName) VALUES (@p0, @p1, @p2)", Guid.NewGuid().ToString(), firstName, tag);
        }

        [Fact]
        public void D17_TrustsAreFoundReadSavedAndCached()
        {
            // Both trusts are inserted with IsSetup true.
            string north = NewTrust("North " + tag, isSetup: true), south = NewTrust("South " + tag, isSetup: true);

            // Searching by the tag alone matches both trusts, and the test expects them in name
            // order, North before South.
            Assert.Equal(new[] { "North " + tag, "South " + tag }, LookupManagement.TrustSearch(new TrustSearch { TrustName = tag }).Values.Select(t => t.TrustName));
            Trust trust = LookupManagement.TrustGet(north);
            trust.IsReporting = true;
            trust.IsActive = true;
            trust.ReportSectionFields = "FEEDS";
            // Sets three fields and saves; the two reads that follow check that they are kept.
            LookupManagement.TrustSave(trust);

            Trust saved = LookupManagement.TrustGet(north);
            Assert.True(saved.IsReporting);
            Assert.Equal("FEEDS", saved.ReportSectionFields);
            // The tag is lowercase hex (Guid format "N"), so ToUpper turns a tag such as "3fa9..."
            // into "3FA9...". The test expects SearchTrusts to match it anyway, which means its
            // text match ignores case.
            Assert.Equal(new[] { "North " + tag, "South " + tag }, ListManager.SearchTrusts(new TrustSearch { SearchText = tag.ToUpper() }).Select(t => t.TrustName));
        }

        [Fact]
        public void D17_UnknownTrustIsNotReadNorSaved()
        {
            // A null id and an id with no row both give null rather than throwing.
            Assert.Null(LookupManagement.TrustGet(null));
            Assert.Null(LookupManagement.TrustGet(Guid.NewGuid().ToString()));
            // Saving a trust whose id has no row throws ApplicationException, so TrustSave does
            // not insert a new trust.
            Assert.Throws<ApplicationException>(() => LookupManagement.TrustSave(new Trust { TrustId = Guid.NewGuid().ToString() }));
        }

        [Fact]
        public void D18_OptionsAreAssignedToATrustAndRemoved()
        {
            string trustId = NewTrust("Options " + tag, isSetup: true);
            string ana1 = NewAna("Ann"), ana2 = NewAna("Bob");
            // The last argument false assigns the option to the trust; the calls further down pass
            // true to remove it.
            LookupManagement.TrustANASave(ana1, trustId, false);
            LookupManagement.TrustANASave(ana2, trustId, false);
            var team1 = new ClinicalTeam { ClinicalTeamName = "Team A " + tag };
            var team2 = new ClinicalTeam { ClinicalTeamName = "Team B " + tag };
            LookupManagement.ClinicalTeamSave(team1);
            LookupManagement.ClinicalTeamSave(team2);
            // The team ids are read back by searching every team with (null, false) and keeping
            // the names that end with this test's tag.
            var teamIds = LookupManagement.ClinicalTeamSearch(null, false).Values.Where(t => t.ClinicalTeamName.EndsWith(tag)).Select(t => t.ClinicalTeamId).ToList();
            teamIds.ForEach(id => LookupManagement.TrustClinicalTeamSave(id, trustId, false));
            var status = new CommunityPrescribingOutcomeStatus { OutcomeStatusName = "Seen " + tag };
            LookupManagement.OutcomeStatusSave(status);
            // Passes status.OutcomeStatusId straight after the save, so the test relies on
            // OutcomeStatusSave setting the new id on the object.
            LookupManagement.TrustOutcomeStatusSave(status.OutcomeStatusId, trustId, false);

            Trust trust = LookupManagement.TrustGet(trustId);
            // Both sides are sorted because the order of the dictionary's keys is not part of the
            // check.
            Assert.Equal(new[] { ana1, ana2 }.OrderBy(x => x), trust.ANAs.Keys.OrderBy(x => x));
            Assert.Equal(2, trust.ClinicalTeams.Count);
            Assert.Equal("Seen " + tag, trust.OutcomeStatuss[status.OutcomeStatusId].OutcomeStatusName);
            Assert.Equal(2, LookupManagement.TrustANASearch(trustId, true).Count);
            // An ANA already assigned to the trust is left out of the list of ANAs that can still
            // be added.
            Assert.DoesNotContain(LookupManagement.TrustAvailableANASearch(trustId).Tables[0].AsEnumerable(), r => r["ANAId"].ToString() == ana1);

            // Passing true removes ana1 and the first team; the assertions below check that only
            // the others remain.
            LookupManagement.TrustANASave(ana1, trustId, true);
            LookupManagement.TrustClinicalTeamSave(teamIds[0], trustId, true);
            trust = LookupManagement.TrustGet(trustId);
            Assert.Equal(new[] { ana2 }, trust.ANAs.Keys);
            Assert.Single(trust.ClinicalTeams);
            // Once removed, the team is offered again in the list of teams that can be assigned.
            Assert.Contains(LookupManagement.TrustAvailableClinicalTeamSearch(trustId).Tables[0].AsEnumerable(), r => r["ClinicalTeamId"].ToString() == teamIds[0]);
            // The per-trust master list's clinicalteam collection reflects the removal and holds
            // just the one remaining team.
            Assert.Single(LookupManagement.ReferringHealthBoardMasterListByTrust(trustId).clinicalteam);
        }

        [Fact]
        public void D19_TrustProductsAreMarkedUnavailableAndUnmarked()
        {
            string trustId = NewTrust("Products " + tag, isSetup: true);
            // Both products are of the FEED type, which the assertion on ProductTypeShortcode
            // below depends on.
            string feed1 = NewProduct("Feed 1 " + tag, ListManager.ProductTypeIdFeed), feed2 = NewProduct("Feed 2 " + tag, ListManager.ProductTypeIdFeed);
            // Looks up the UNAVAILABLE favourite type by shortcode; Single throws unless exactly
            // one such row is seeded.
            string unavailable = ListManager.FavouriteTypeList.Values.Single(f => f.FavouriteTypeShortcode == "UNAVAILABLE").FavouriteTypeId;
            foreach (string productId in new[] { feed1, feed2 })
            {
                ListManager.TrustFavouriteProductSave(new TrustFavouriteProduct { TrustId = trustId, ProductId = productId, FavouriteTypeId = unavailable });
            }
            // Saving feed1's row again with IsDeleted set withdraws its mark, so only feed2 should
            // stay marked.
            ListManager.TrustFavouriteProductSave(new TrustFavouriteProduct { TrustId = trustId, ProductId = feed1, FavouriteTypeId = unavailable, IsDeleted = true });

            // Asks for the marked rows of this trust only (IsIncluded true); the withdrawn feed1
            // is expected to be gone.
            List<TrustFavouriteProduct> found = ListManager.TrustFavouriteProductSearch(new TrustFavouriteProductSearch { TrustId = trustId, IsIncluded = true });
            Assert.Equal(new[] { feed2 }, found.Select(f => f.ProductId));
            Assert.Equal("FEED", found[0].ProductTypeShortcode);
            // TrustList is a cached list, so it is refreshed to take in the marks just saved
            // before ProductExcludedIds is read.
            ListManager.RefreshTrustsList();
            Assert.Equal(new[] { feed2 }, ListManager.TrustList[trustId].ProductExcludedIds);
        }

        /// <summary>One option list's job: two saved, both found, one read by id, one renamed.</summary>
        private List<string> ListJob<T>(Func<string, string, T> make, Action<T> save, Func<string, bool?, Dictionary<string, T>> search,
            Func<string, bool?, T> get, Func<T, string> name, Func<T, string> id)
        {
            // A null id makes a new entity, so each of these two saves adds a row.
            save(make(null, "First " + tag));
            save(make(null, "Second " + tag));
            // Filters by the tag and sorts by name, so mine[0] is "First …" and mine[1] is "Second
            // …", whatever else is in the table.
            List<T> mine = search(null, false).Values.Where(x => name(x).EndsWith(tag)).OrderBy(name).ToList();
            Assert.Equal(new[] { "First " + tag, "Second " + tag }, mine.Select(name));
            // Reads the second entry by id, with null as the second argument.
            T second = get(id(mine[1]), null);
            Assert.Equal("Second " + tag, name(second));
            // Making the entity with an existing id and saving it renames that row rather than
            // adding one, so mine[1]'s id now reads "Third …".
            save(make(id(mine[1]), "Third " + tag));
            Assert.Equal("Third " + tag, name(get(id(mine[1]), false)));
            // Returns the ids in the sorted order, First then the renamed Second, for tests that
            // go on to use them.
            return mine.Select(id).ToList();
        }

        [Fact]
        public void D20_ReferringHealthBoards()
        {
            // The lambdas map ListJob's (id, name) pair onto the board's own properties; the
            // returned list holds the "First" and the renamed "Third" board ids.
            List<string> ids = ListJob((i, n) => new ReferringHealthBoard { ReferringHealthBoardId = i, ReferringHealthBoardName = n }, LookupManagement.ReferringHealthBoardSave,
                LookupManagement.ReferringHealthBoardSearch, LookupManagement.ReferringHealthBoardGet, x => x.ReferringHealthBoardName, x => x.ReferringHealthBoardId);
            string trustId = NewTrust("Boards " + tag, isSetup: true);
            ids.ForEach(id => LookupManagement.TrustReferringHealthBoardSave(id, trustId, false));
            // Both boards come back for the trust, named First and then Third, because the second
            // board was renamed by ListJob.
            Assert.Equal(new[] { "First " + tag, "Third " + tag }, LookupManagement.ReferringHealthBoardMasterListByTrust(trustId).referringhealthboard.Select(b => b.ReferringHealthBoardName));

            var tube = new TubeType { TubeTypeName = "Tube " + tag };
            var diagnosis = new DiagnosisCategory { DiagnosisCategoryName = "Diagnosis " + tag };
            LookupManagement.TubeTypeSave(tube);
            LookupManagement.DiagnosisCategorySave(diagnosis);
            // The ids passed here exist only because TubeTypeSave and DiagnosisCategorySave set
            // them on the objects.
            LookupManagement.TrustTubeTypeSave(tube.TubeTypeId, trustId, false);
            LookupManagement.TrustDiagnosisCategorySave(diagnosis.DiagnosisCategoryId, trustId, false);
            var byTrust = LookupManagement.ReferringHealthBoardMasterListByTrust(trustId);
            // Each of the two lists for this new trust holds exactly one entry, the one just
            // assigned.
            Assert.Equal(new[] { "Tube " + tag, "Diagnosis " + tag }, new[] { byTrust.tubetype.Single().TubeTypeName, byTrust.diagnosiscategory.Single().DiagnosisCategoryName });
            // Clears ListManager's private cached master list, so the next
            // ReferringHealthBoardMasterList read has to rebuild it; the assertions below expect
            // it to contain the new tube type and diagnosis category.
            SetStatic(typeof(ListManager), "referringhealthboardList", null);
            Assert.Contains("Tube " + tag, ListManager.ReferringHealthBoardMasterList.tubetype.Select(t => t.TubeTypeName));
            Assert.Contains("Diagnosis " + tag, ListManager.ReferringHealthBoardMasterList.diagnosiscategory.Select(d => d.DiagnosisCategoryName));
        }

        [Fact]
        public void D21_ClinicalTeams()
        {
            // The D21 to D29 tests run the same ListJob, each passing the Save, Search and Get
            // methods of one option list and the entity's id and name properties.
            ListJob((i, n) => new ClinicalTeam { ClinicalTeamId = i, ClinicalTeamName = n }, LookupManagement.ClinicalTeamSave,
                LookupManagement.ClinicalTeamSearch, LookupManagement.ClinicalTeamGet, x => x.ClinicalTeamName, x => x.ClinicalTeamId);
        }

        [Fact]
        public void D22_PatientAreas()
        {
            ListJob((i, n) => new PatientArea { PatientAreaId = i, PatientAreaName = n }, LookupManagement.PatientAreaSave,
                LookupManagement.PatientAreaSearch, LookupManagement.PatientAreaGet, x => x.PatientAreaName, x => x.PatientAreaId);
        }

        [Fact]
        public void D23_TubeTypes()
        {
            ListJob((i, n) => new TubeType { TubeTypeId = i, TubeTypeName = n }, LookupManagement.TubeTypeSave,
                LookupManagement.TubeTypeSearch, LookupManagement.TubeTypeGet, x => x.TubeTypeName, x => x.TubeTypeId);
        }

        [Fact]
        public void D24_FeedAdministrations()
        {
            ListJob((i, n) => new FeedAdministration { FeedAdministrationId = i, FeedAdministrationName = n }, LookupManagement.FeedAdministrationSave,
                LookupManagement.FeedAdministrationSearch, LookupManagement.FeedAdministrationGet, x => x.FeedAdministrationName, x => x.FeedAdministrationId);
        }

        [Fact]
        public void D25_ReasonsForStopping()
        {
            ListJob((i, n) => new ReasonForStopping { ReasonForStoppingId = i, ReasonForStoppingName = n }, LookupManagement.ReasonForStoppingSave,
                LookupManagement.ReasonForStoppingSearch, LookupManagement.ReasonForStoppingGet, x => x.ReasonForStoppingName, x => x.ReasonForStoppingId);
        }

        [Fact]
        public void D26_DiagnosisCategories()
        {
            ListJob((i, n) => new DiagnosisCategory { DiagnosisCategoryId = i, DiagnosisCategoryName = n }, LookupManagement.DiagnosisCategorySave,
                LookupManagement.DiagnosisCategorySearch, LookupManagement.DiagnosisCategoryGet, x => x.DiagnosisCategoryName, x => x.DiagnosisCategoryId);
        }

        [Fact]
        public void D27_ACBSIndicators()
        {
            ListJob((i, n) => new ACBSIndicator { ACBSIndicatorId = i, ACBSIndicatorName = n }, LookupManagement.ACBSIndicatorSave,
                LookupManagement.ACBSIndicatorSearch, LookupManagement.ACBSIndicatorGet, x => x.ACBSIndicatorName, x => x.ACBSIndicatorId);
        }

        [Fact]
        public void D28_OutcomeStatuses()
        {
            ListJob((i, n) => new CommunityPrescribingOutcomeStatus { OutcomeStatusId = i, OutcomeStatusName = n }, LookupManagement.OutcomeStatusSave,
                LookupManagement.OutcomeStatusSearch, LookupManagement.OutcomeStatusGet, x => x.OutcomeStatusName, x => x.OutcomeStatusId);
        }

        [Fact]
        public void D29_LocationsSeen()
        {
            ListJob((i, n) => new CommunityPrescribingLocationSeen { LocationSeenId = i, LocationSeenName = n }, LookupManagement.LocationSeenSave,
                LookupManagement.LocationSeenSearch, LookupManagement.LocationSeenGet, x => x.LocationSeenName, x => x.LocationSeenId);
        }

        [Fact]
        public void OptionListNamesAreUniqueAndDeletedOnesAreFilteredOut()
        {
            // The first save succeeds; saving a second tube type with the same name must throw
            // UserException.
            LookupManagement.TubeTypeSave(new TubeType { TubeTypeName = "Tube " + tag });
            Assert.Throws<UserException>(() => LookupManagement.TubeTypeSave(new TubeType { TubeTypeName = "Tube " + tag }));
            var location = new CommunityPrescribingLocationSeen { LocationSeenName = "Clinic " + tag };
            LookupManagement.LocationSeenSave(location);
            // LocationSeen is checked the same way with its own name.
            Assert.Throws<UserException>(() => LookupManagement.LocationSeenSave(new CommunityPrescribingLocationSeen { LocationSeenName = "Clinic " + tag }));

            // Saving the existing location with IsDeleted set marks it deleted without removing
            // the row.
            location.IsDeleted = true;
            LookupManagement.LocationSeenSave(location);
            // The second argument decides whether deleted rows are returned: false gives null,
            // true gives the row with IsDeleted set.
            Assert.Null(LookupManagement.LocationSeenGet(location.LocationSeenId, false));
            Assert.True(LookupManagement.LocationSeenGet(location.LocationSeenId, true).IsDeleted);
        }

        [Fact]
        public void D30_SystemConfigurationIsSavedAndReloaded()
        {
            // Refreshes first so CurrentSystemConfiguration is loaded from the database before
            // being edited.
            ListManager.RefreshSystemConfiguration();
            SystemConfiguration configuration = ConfigurationHelper.CurrentSystemConfiguration;
            configuration.EmailSenderName = "Sender " + tag;
            configuration.DataMigrationJobHour = 2;
            LookupManagement.SystemConfigurationSave(configuration);

            // The saved values are read back through CurrentSystemConfiguration without another
            // explicit refresh.
            Assert.Equal("Sender " + tag, ConfigurationHelper.CurrentSystemConfiguration.EmailSenderName);
            Assert.Equal(2, ConfigurationHelper.CurrentSystemConfiguration.DataMigrationJobHour);
        }

        [Fact]
        public void E8_RefreshAllLoadsTheReferenceListsTheCodeNames()
        {
            ListManager.RefreshAll();
            // The product is inserted after RefreshAll, so ProductList has to be refreshed once
            // more before the lookup below finds it.
            string pump = NewProduct("Pump " + tag, ListManager.ProductTypeIdPump);
            ListManager.RefreshProductList();

            // The four named product type ids are all different: Distinct over the four values
            // still counts 4.
            Assert.Equal(4, new[] { ListManager.ProductTypeIdFeed, ListManager.ProductTypeIdPlastic, ListManager.ProductTypeIdAncillary, ListManager.ProductTypeIdPump }.Distinct().Count());
            Assert.Equal("PUMP", ListManager.ProductList[pump].ProductTypeShortcode);
            // Except leaves the enum names that have no key in the id list, so an empty result
            // means every enum name was loaded.
            Assert.Empty(Enum.GetNames(typeof(EnumSystemApiCallType)).Except(ListManager.SystemApiCallTypeIdList.Keys));
            Assert.Empty(Enum.GetNames(typeof(EnumSystemApiCallEntityType)).Except(ListManager.SystemApiCallEntityTypeIdList.Keys));
            // The seeded consent list holds exactly these two shortcodes, compared after sorting.
            Assert.Equal(new[] { "CARER", "PATIENT" }, ListManager.ConsentObtainedList.Values.Select(c => c.ConsentObtainedShortcode).OrderBy(c => c));
            Assert.Contains(ListManager.PatientStatusList.Values, s => s.PatientStatusShortcode == EnumPatientStatus.ACTIVE.ToString());
        }

        [Fact]
        public void E9_DirectoriesAreSearchedInMemory()
        {
            string trustId = NewTrust("Surgeries " + tag, isSetup: true);
            // Only this surgery is linked to the trust; GPTrustList is checked for it at the end.
            string gp1 = Sql("INSERT INTO GP (GPId, GPPractice, GPAddressPostcode, TrustId) VALUES (@p0, @p1, 'AB1 2CD', @p2)", Guid.NewGuid().ToString(), "Elm Surgery " + tag, trustId);
            Sql("INSERT INTO GP (GPId, GPPractice, GPAddressPostcode) VALUES (@p0, @p1, 'AB1 2CE')", Guid.NewGuid().ToString(), "Oak Surgery " + tag);
            // One statement inserts two contacts for gp1; @p0 is the first contact's id and UUID()
            // gives the second its id.
            Sql("INSERT INTO GPContact (GPContactId, GPId, GPContactFirstName, GPContactLastName) VALUES (@p0, @p1, 'Jo', @p2), (UUID(), @p1, 'Al', @p2)", Guid.NewGuid().ToString(), gp1, tag);
            Sql("INSERT INTO Pharmacy (PharmacyId, PharmacyPractice) VALUES (@p0, @p1), (UUID(), @p2)", Guid.NewGuid().ToString(), "Boots " + tag, "Lloyds " + tag);
            Sql("INSERT INTO Hospital (HospitalId, HospitalName) VALUES (@p0, @p1), (UUID(), @p2)", Guid.NewGuid().ToString(), "Royal " + tag, "General " + tag);
            // Each directory is refreshed after the inserts, because the searches below run over
            // the loaded lists rather than the tables.
            ListManager.RefreshGPList();
            ListManager.RefreshGPContactList();
            ListManager.RefreshPharmacyList();
            ListManager.RefreshHospitalList();
            ListManager.RefreshGPTrustList();

            // The search text has spaces around it and is in upper case, yet the test expects both
            // surgeries in name order, Elm before Oak.
            Assert.Equal(new[] { "Elm Surgery " + tag, "Oak Surgery " + tag }, ListManager.SearchGPs(new GPSearch { SearchText = " " + tag.ToUpper() + " " }).Select(g => g.GPPractice));
            // Searching by the practice name, in lower case, finds the two contacts of Elm
            // Surgery; Oak Surgery has none.
            Assert.Equal(2, ListManager.SearchGPContacts(new GPSearch { SearchText = "elm surgery " + tag }).Count());
            Assert.Equal(new[] { "Boots " + tag, "Lloyds " + tag }, ListManager.SearchPharmacys(new PharmacySearch { SearchText = tag, IsActive = true }).Select(p => p.PharmacyPractice));
            // Royal is inserted before General, but the test expects General first, so the results
            // come back sorted by name.
            Assert.Equal(new[] { "General " + tag, "Royal " + tag }, ListManager.SearchHospitals(new HospitalSearch { SearchText = tag }).Select(h => h.HospitalName));
            Assert.Equal(trustId, ListManager.GPTrustList[gp1].TrustId);
        }
    }
}
