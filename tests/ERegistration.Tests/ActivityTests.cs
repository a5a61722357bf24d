/*
 * Exercises the activity workflow end to end by calling the business-logic managers the way the
 * iPad API and the web screens do, then checking what comes back. Each test makes its own ANA,
 * trust, user or patient ids, mostly fresh Guids, so it can list or filter by those ids and see
 * only the rows it created. Reference ids come from one shared master-data snapshot, looked up by
 * display name through Id. SaveActivity, NewUser, NewPatient and OutOfHours build the inputs that
 * most tests start from. Tests that need a signed-in user call LogIn first, which writes into the
 * current HTTP session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Search;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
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
    /// ANA activity workflow and the iPad API through APIManagement, WebManagement,
    /// ListManager and PatientLuceneSearch. Ids of people are fresh Guids: the activity procedures
    /// keep them as given.
    /// </summary>
    public class ActivityTests
    {
        /// <summary>
        /// Static, so the master data is read once and then shared by every test in the class; the
        /// tests only read from it and never change it.
        /// </summary>
        private static readonly MasterOutput Master = APIManagement.GetMasterdata();

        /// <summary>
        /// xUnit builds a new instance of the class for every test, so TestHost.NewContext runs
        /// once before each test.
        /// </summary>
        public ActivityTests()
        {
            TestHost.NewContext();
        }

        /// <summary>The id of the master-data item with the given name (the lists share id/name).</summary>
        private static string Id<T>(IEnumerable<T> items, string name)
        {
            // Reads a string property by name through reflection on the element type T, so every
            // list passed in needs string "id" and "name" properties. A missing property makes
            // GetProperty return null and the call fail; an unknown name makes First throw. For
            // example, Id(Master.activitystatus, "Requested") returns the id of the status whose
            // name is "Requested".
            Func<T, string, string> get = (item, property) => (string)typeof(T).GetProperty(property).GetValue(item);
            return get(items.First(i => get(i, "name") == name), "id");
        }

        private static string NewId()
        {
            // Used for every id the tests invent: ANAs, requestors, recipients, trusts, regions
            // and users.
            return Guid.NewGuid().ToString();
        }

        private static void LogIn(string userId, Role role)
        {
            // Puts a User with only an id and a role into the session under "user". Tests call
            // this before deletes and master-data saves that run as a signed-in user.
            System.Web.HttpContext.Current.Session["user"] = new User { UserId = userId, Role = role };
        }

        /// <summary>Saves an iPad activity of the given type for an HCP recipient; returns its id.</summary>
        private static string SaveActivity(string anaId, string typeName, string recipientName, string taskIds = null,
            string recipientType = "HCP", string recipientId = null)
        {
            // The two dates use different separators: daterequested uses dashes and daterequiredby
            // uses slashes. ActivitySaveAndListRefuseOtherDateFormats checks that a year-first
            // date is refused. The flag fields are sent as empty strings except issendsms. A
            // recipient id is invented unless the caller passes a real patient, user or trust id.
            var input = new ActivityInput
            {
                daterequested = DateTime.Now.ToString("dd-MM-yyyy HH:mm"),
                daterequiredby = DateTime.Now.AddDays(2).ToString("dd/MM/yyyy HH:mm"),
                requestor = "Dr Test", requestorposition = "Dietitian", requestorid = NewId(),
                receivinganaid = anaId, createdby = anaId,
                activitysourceid = Id(Master.activitysoruce, "Telephone"),
                activityrecipienttypeid = Id(Master.activityrecipientype, recipientType),
                activityrecipientid = recipientId ?? NewId(), activityrecipientname = recipientName,
                activitytypeid = Id(Master.activitytype, typeName),
                activitystatusid = Id(Master.activitystatus, "Requested"),
                datevisitbooked = "", datevisittimings = "", traveltime = "", datevisitcompleted = "",
                ishospitalreferralprevented = "", isvisitwithin30daysofdischarge = "", didnotattend = "",
                isafridayvisit = "", isweekendorbankholidayvisit = "", iscancelled = "",
                isrequestinghcpabbott = "", isrecipienthcpabbott = "", issendsms = "False",
                locationDetails = "Ward 3", additionalinfo = "Bring leaflets", activitytaskids = taskIds
            };
            // Status "0" is what the tests treat as a successful save; the new activity's id comes
            // back in activityid.
            ActivityOutput output = APIManagement.SaveANAActivity(input);
            Assert.Equal("0", output.status);
            return output.activityid;
        }

        /// <summary>A user made through UserCreate (which also puts it in the user index).</summary>
        internal static User NewUser(string tag, Role role)
        {
            // The tag plus the first 10 hex digits of a Guid in "N" format (32 digits, no
            // hyphens). For example, "pref" becomes something like "pref3f2a9c01b7", which is
            // unique enough to use as both the user name and the e-mail address.
            string name = tag + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The role is matched by comparing the enum name with RoleShortcode. Role.NM therefore
            // needs a role whose shortcode is "NM", and First throws if no role matches.
            var user = new User
            {
                Username = name, FirstName = "First" + name, LastName = "Last" + name, EmailAddress = name + "@test.local",
                RoleId = ListManager.RoleList.Values.First(r => r.RoleShortcode == role.ToString()).RoleId, SecurityToken = NewId()
            };
            UserManagement.UserCreate(user);
            return user;
        }

        /// <summary>A patient saved through PatientManagement.</summary>
        private static Patient NewPatient(string firstName, string lastName)
        {
            // Random.Next() returns 0 to 2147483646, so the hospital number runs from 9000000000
            // to 11147483646. That is ten digits for most draws.
            long number = 9000000000L + new Random().Next();
            // PatientId is not set in this initializer; callers read it after PatientSave has run.
            // The lower-case postcode is stored as given, and
            // ActivityRecipientsArePatientsHcpsAndTrustsWithTheirDetails expects it shown
            // upper-cased.
            var patient = new Patient
            {
                FirstName = firstName, LastName = lastName, PatientHospitalNumber = number.ToString(), AddressPostcode = "ls1 4ab",
                AddressLine1 = "1 Park Row", AddressTown = "Leeds", DateOfBirth = new DateTime(1980, 5, 17), TrustId = NewId(),
                HcpId = NewId(), DischargeReceivingHcpId = NewId(), Gender = "F", AdultPaediatric = "Adult", IsNewNhsNumberSupported = true,
                PatientTypeId = ListManager.PatientTypeList.Values.First(t => t.PatientTypeShortcode == "PATIENT").PatientTypeId
            };
            // The second argument is a fresh id, not a real user.
            Assert.Equal(ResponseCode.Success, PatientManagement.PatientSave(patient, NewId(), false));
            return patient;
        }

        /// <summary>
        /// The date is a parameter so the tests can try the dash, slash and year-first formats. The
        /// call runs from 22:10 to 22:35, which is the 25 minutes that GetCallTimeDiff is expected
        /// to report.
        /// </summary>
        private static OutofHoursInput OutOfHours(string anaId, string date)
        {
            return new OutofHoursInput
            {
                daterequested = date, activitysourceid = Id(Master.activitysoruce, "Telephone"),
                receivinganaid = anaId, createdby = anaId, trustid = NewId(),
                natureofproblemid = Id(Master.natureofproblem, "Tube blocked"),
                phonecalloutcomeid = Id(Master.phonecalloutcome, "Resolved by phone"),
                anacallstarttime = "22:10", anacallendtime = "22:35", formpriority = "Urgent",
                requestor = "Night nurse", requestorposition = "Nurse"
            };
        }

        [Fact]
        public void MasterDataAndChangeLogListTheActivityLists()
        {
            // Checks that "In Progress" has one fixed id, so that status keeps the same id across
            // databases.
            Assert.Contains(Master.activitystatus, s => s.name == "In Progress" && s.id == "f79ac75f-d7a5-4f28-9ea0-8363a5993f0e");
            // Checks for at least two activity types and exactly four recipient types. The tests
            // save activities for HCP, Patient and Trust recipients.
            Assert.True(Master.activitytype.Count >= 2 && Master.activityrecipientype.Count == 4);
            Assert.Contains(Master.activitytasks, t => t.name == "Stoma site check" && t.isfavourite == "True");
            // Each reason for a problem carries the id of its nature of problem; this checks that
            // at least one reason is linked to "Tube blocked".
            Assert.Contains(Master.reasonforproblem, r => r.natureofproblemid == Id(Master.natureofproblem, "Tube blocked"));
            // FormPackAssociationsAndTubeFeedDataAreKeptPerActivity also expects three forms,
            // through WebManagement.GetFormDetails.
            Assert.Equal(3, Master.formtype.Count);
            var log = APIManagement.GetMasterDataChangeLog();
            Assert.Equal(2, log.Tables.Count);
            // A change log asked for with an unknown id still comes back as two tables rather than
            // null.
            Assert.Equal(2, APIManagement.GetChangeLogdata(NewId()).Tables.Count);
            // The web and API master-data calls are expected to return the same activity sources.
            Assert.Equal(Master.activitysoruce.Count, WebManagement.GetMasterdata().activitysoruce.Count);
        }

        [Fact]
        public void SavedActivitiesShowInTheAnasActivityListWithFormLinks()
        {
            // The ANA is new, so the list for today holds only the two activities saved here.
            string ana = NewId();
            string first = SaveActivity(ana, "Tube Change", "Ann Smith");
            string second = SaveActivity(ana, "Troubleshooting", "Bob Jones");
            var form = Master.formtype.First();
            // Links a PDF only to the first activity, so the form list can be checked on that one.
            Assert.True(APIManagement.SaveFormAssociation(new PDFInput { activityid = first, formid = form.id, filepath = "c:/forms/visit1.pdf" }));

            var list = APIManagement.GetActivityList(new ActivitylistInput
            {
                anaid = ana, daterequestedfrom = DateTime.Today.ToString("dd/MM/yyyy"), daterequestedto = DateTime.Today.ToString("dd/MM/yyyy")
            });
            // Both sides are sorted, so the check ignores the order in which the list returns
            // activities.
            Assert.Equal(new[] { first, second }.OrderBy(x => x), list.activities.Select(a => a.activityid).OrderBy(x => x));
            var saved = list.activities.Single(a => a.activityid == first);
            Assert.Equal("Ann Smith", saved.activityrecipientname);
            Assert.Equal("Ward 3", saved.locationDetails);
            Assert.StartsWith("http://localhost/", saved.formlist.Single().filename);
            Assert.EndsWith("visit1.pdf", saved.formlist.Single().filename);
            // Every activity list also carries the master-data change log.
            Assert.False(string.IsNullOrEmpty(list.masterdatachangelog));
        }

        [Fact]
        public void ActivitySaveAndListRefuseOtherDateFormats()
        {
            // Only the date is set. The year-first format is expected to throw FormatException
            // rather than return a failing status.
            var input = new ActivityInput { daterequested = "2024/03/05 10:00" };
            Assert.Throws<FormatException>(() => APIManagement.SaveANAActivity(input));
            // ISO dates in the list filter throw in the same way; the list accepts only the
            // day-first slash format used elsewhere.
            Assert.Throws<FormatException>(() => APIManagement.GetActivityList(new ActivitylistInput
            {
                anaid = NewId(), daterequestedfrom = "2024-03-05", daterequestedto = "2024-03-06"
            }));
        }

        [Fact]
        public void ManagedActivityIsSavedWithTimingsReallocatedAndDeleted()
        {
            string ana = NewId(), other = NewId();
            // Every task defined for the "Tube Change" type; the activity is saved with only the
            // first one attached.
            var tasks = Master.activitytasks.Where(t => t.activitytypeid == Id(Master.activitytype, "Tube Change")).ToList();
            string id = SaveActivity(ana, "Tube Change", "Carl Hill", tasks[0].id);

            var data = WebManagement.ManageActivityDta(id);
            // The recipient name field on the managed activity is spelled activityrecipienttname.
            Assert.Equal("Carl Hill", data.activities.Single().activityrecipienttname);
            // The manage screen offers every task of the activity's type, not only the task saved
            // with it.
            Assert.Equal(tasks.Count, data.activitytasks.Count);
            Assert.Equal(ana, APIManagement.GetCreatedByIdForAnActivity(id));
            // The e-mail notification recipient for a new activity is its creator.
            Assert.Equal(ana, UserDataProvider.GetEMailNotificationRecipientForActivity(id));

            // manageactivity is used without being assigned, so this relies on the
            // ManageActivityInput constructor creating it.
            var input = new ManageActivityInput();
            var act = input.manageactivity;
            act.activityid = id; act.receivinganaid = ana; act.isactivitykpirelated = "True"; act.iswithinkpitimeframe = "False";
            act.activitystatusid = Id(Master.activitystatus, "In Progress"); act.ishospitalreferralprevented = "False";
            act.isvisitwithin30daysofdischarge = "False"; act.didnotattend = "False"; act.isafridayvisit = "False";
            act.isweekendorbankholidayvisit = "False"; act.iscancelled = "False"; act.datevisittimings = "10:30";
            // Includes every task of the type with a 15-minute timing, so the saved task list
            // should grow from one task to tasks.Count.
            act.activitytasklist = tasks.Select(t => new ActivityTaslkList { activitytaskid = t.id, timings = "00:15", isinlcude = "True", isactive = "True" }).ToList();
            Assert.Equal("0", WebManagement.SaveManageActivity(input).status);
            // After the move to "In Progress", the previous status is recorded as "Requested".
            Assert.Equal(Id(Master.activitystatus, "Requested"), APIManagement.GetPreStatusIdForAnActivity(id));
            Assert.Equal(tasks.Count, WebManagement.ManageActivityDta(id).activitiytasklist.Count);
            var taskList = WebManagement.GetActivityTaskList(id);
            Assert.Equal(tasks.Count, taskList.Count);
            // The first task returned is the one saved with the activity.
            Assert.Equal(tasks[0].id, taskList.First().activitytaskid);

            // Reallocation to another ANA reports status "1", and the previous receiving ANA is
            // kept as the original one.
            Assert.Equal("1", WebManagement.RellocateANA(id, other).status);
            Assert.Equal(ana, APIManagement.GetPreReceivingAnaIdForAnActivity(id));
            // The sync check takes a since-time in the slash format. One hour back covers this
            // activity, so it returns one row.
            Assert.Equal(1, APIManagement.CheckSyncActivity(DateTime.Now.AddHours(-1).ToString("dd/MM/yyyy HH:mm"), id).Rows.Count);

            // Deleting an activity runs as a signed-in ANA.
            LogIn(ana, Role.ANA);
            WebManagement.DeleteActivity(id);
            Assert.Empty(WebManagement.ManageActivityDta(id).activities);
            // The same input pointed at an id that does not exist is expected to return status
            // "1".
            act.activityid = NewId();
            Assert.Equal("1", APIManagement.SaveManageActivity(input).status);
        }

        [Fact]
        public void WebTaskListFiltersByAnaStatusAndType()
        {
            string ana = NewId();
            string visit = SaveActivity(ana, "Tube Change", "Dora Lee");
            SaveActivity(ana, "Troubleshooting", "Eve Moss");
            // showtoday "True" and leavetask "False" give both of today's activities for this ANA.
            var all = WebManagement.ViewTaskListData(new ViewTaskList { userid = ana, role = "ANA", showtoday = "True", leavetask = "False" });
            Assert.Equal(2, all.Rows.Count);
            // The FirstName column holds the whole recipient name, "Dora Lee", for an HCP
            // recipient whose id matches no user.
            Assert.Contains(all.Rows.Cast<System.Data.DataRow>(), r => (string)r["FirstName"] == "Dora Lee");
            // Filtering by type and status names leaves only the "Tube Change" activity.
            var typed = WebManagement.ViewTaskListData(new ViewTaskList { userid = ana, role = "ANA", activitytypename = "Tube Change", activitystatusname = "Requested" });
            Assert.Equal(visit, typed.Rows.Cast<System.Data.DataRow>().Single()["ActivityId"].ToString());
            Assert.Equal(2, WebManagement.GetActivityStatusTypeData().Tables.Count);
        }

        [Fact]
        public void OutOfHoursCallsAreSavedCheckedAndTimed()
        {
            string ana = NewId();
            // The API save accepts the dash date format.
            var saved = APIManagement.SaveOtuofHoursActivity(OutOfHours(ana, DateTime.Now.ToString("dd-MM-yyyy HH:mm")));
            Assert.Equal("0", saved.status);
            // The web save accepts the slash date format.
            Assert.Equal("0", WebManagement.SaveOtuofHoursActivity(OutOfHours(ana, DateTime.Now.ToString("dd/MM/yyyy HH:mm"))).status);
            Assert.Contains(APIManagement.CheckOOHActivity().Tables[0].Rows.Cast<System.Data.DataRow>(), r => r["ActivityId"].ToString() == saved.activityid);
            // 22:35 minus 22:10 is reported as "00:25:00".
            Assert.Equal("00:25:00", WebManagement.GetCallTimeDiff(saved.activityid).Rows[0]["CallTimeDiff"].ToString());
            Assert.Equal(5, WebManagement.GetOutofHoursActivity().Tables.Count);
            // The form input resolves the nature-of-problem id back to its name.
            Assert.Equal("Tube blocked", WebManagement.GetFormInput(saved.activityid).outofhoursinput.natureofproblemname);

            // Unlike SaveANAActivity, an out-of-hours save with a wrong date format returns status
            // "1" instead of throwing.
            var wrongDate = APIManagement.SaveOtuofHoursActivity(OutOfHours(ana, "2024-03-05T10:00"));
            Assert.Equal("1", wrongDate.status);
        }

        [Fact]
        public void HcpTrainingRequestsAreSavedFromTheIpadAndTheWeb()
        {
            string ana = NewId();
            var input = new HCPTrainingInput
            {
                daterequested = DateTime.Now.ToString("dd/MM/yyyy HH:mm"), requestor = "Dr Ward", requestorposition = "Consultant",
                receivinganaid = ana, createdby = ana, activitysourceid = Id(Master.activitysoruce, "Email"),
                activityrecipientid = NewId(), activitytypeid = Id(Master.activitytype, "HCP Training"),
                trainingtype = Id(Master.hcptrainingtype, "Pump training"), isexistingpatient = "False",
                isthispersontobetrained = "True", persontobetrained = "Staff nurse", activityrecipientname = "Fay Green"
            };
            var output = APIManagement.SaveHCPTraining(input);
            Assert.Equal("0", output.status);
            // persontobetrained comes back as trainingpersondetails on the referral data.
            Assert.Equal("Staff nurse", WebManagement.ManageActivityDta(output.activityid).referraldata.trainingpersondetails);

            // Setting activityid makes the web save update the activity just created. Switching to
            // a training location then shows in traininglocationdetails.
            input.activityid = output.activityid;
            input.isthispersontobetrained = "False"; input.isthistraininglocation = "True"; input.traininglocation = "Ward 9";
            WebManagement.SaveHCPRequest(input);
            Assert.Equal("Ward 9", WebManagement.ManageActivityDta(output.activityid).referraldata.traininglocationdetails);
        }

        [Fact]
        public void OutOfOfficeIsSavedCheckedListedAndDeleted()
        {
            string ana = NewId();
            // Saving out of office runs as a signed-in user.
            LogIn(ana, Role.ANA);
            // 3 June 2030 is a Monday, so the leave covers Monday 3 June to Friday 7 June.
            DateTime start = new DateTime(2030, 6, 3);
            WebManagement.OutofOfficeSave(new OutofOfficeData { ANAId = ana, startDate = start, endDate = start.AddDays(4), Reason = "Leave", UserId = ana });
            // 5 to 9 June overlaps the saved leave, so this save is refused with UserException.
            Assert.Throws<UserException>(() => WebManagement.OutofOfficeSave(new OutofOfficeData { ANAId = ana, startDate = start.AddDays(2), endDate = start.AddDays(6), Reason = "Again", UserId = ana }));

            // The check takes a "dd/MM/yyyy HH:mm" moment: 5 June falls inside the leave and 12
            // June falls after it.
            Assert.True(APIManagement.CheckOutofOffice("05/06/2030 09:00", ana));
            Assert.False(APIManagement.CheckOutofOffice("12/06/2030 09:00", ana));
            var during = APIManagement.GetOutofOfficedata(ana, "04/06/2030");
            // Asked on 4 June, the next date is Monday 10 June. That skips Saturday 8 and Sunday 9
            // June after the leave ends on Friday 7 June.
            Assert.Equal(new DateTime(2030, 6, 10), DateTime.Parse(during.nextdate));
            // Outside any leave, the web lookup returns null rather than an empty object.
            Assert.Null(WebManagement.GetOutofOfficedata(ana, "20/06/2030"));
            // The overload that takes a recipient type reports status "true" for a date inside the
            // leave.
            Assert.Equal("true", APIManagement.GetOutofOfficedata("Trust", NewId(), ana, "04/06/2030").status);
            Assert.Null(APIManagement.GetOutofOfficedata("HCP", null, ana, "20/06/2030", NewId()));
            // The web check that takes only the ANA id is expected to throw FormatException.
            Assert.Throws<FormatException>(() => WebManagement.CheckOutofOffice(ana));

            // The saved leave is read from the cached ListManager list, which is also checked
            // after the delete.
            var leave = ListManager.OutofOfficeList.Values.Single(o => o.ANAId == ana);
            WebManagement.OutofOfficeDelete(leave.LeaveId);
            Assert.DoesNotContain(ListManager.OutofOfficeList.Values, o => o.ANAId == ana);
        }

        [Fact]
        public void NonBusinessDaysAreWeekendsAndRegionalHolidays()
        {
            string user = NewId();
            // Holiday saves run as a signed-in user with the NM role.
            LogIn(user, Role.NM);
            // 9 March 2030 is a Saturday and 6 March 2030 is a Wednesday, and the trust ids are
            // new. This checks the weekend rule without any holiday data.
            Assert.True(WebManagement.IsNonBusinessDay("09/03/2030", "Trust", NewId()));
            Assert.False(WebManagement.IsNonBusinessDay("06/03/2030", "Trust", NewId()));
            string name = "Holiday " + Guid.NewGuid().ToString("N");
            string region = NewId();
            // The region is a fresh id, so the only holiday in it is the one saved here.
            WebManagement.HolidaySave(new HolidayData { HolidayName = name, HolidayDateTime = new DateTime(2031, 1, 2), Region = region, UserId = user });
            // A second holiday on the same date in the same region is refused even though its name
            // differs.
            Assert.Throws<UserException>(() => WebManagement.HolidaySave(new HolidayData { HolidayName = name + "x", HolidayDateTime = new DateTime(2031, 1, 2), Region = region, UserId = user }));
            var holiday = ListManager.HolidayList.Values.Single(h => h.HolidayName == name);
            WebManagement.HolidayDelete(holiday.HolidayId);
            // After the delete, GetHolidayDetails no longer holds the holiday.
            Assert.DoesNotContain(WebManagement.GetHolidayDetails().Values, h => h.HolidayName == name);
        }

        [Fact]
        public void WorkingHoursAreSavedPerTrust()
        {
            string trust = NewId();
            var hours = new WorkingHoursData
            {
                TrustId = trust, Contract = "5", WeekDayTime = "16:00", MonStartTime = "09:00", MonEndTime = "17:00",
                TueStartTime = "09:00", TueEndTime = "17:00", WedStartTime = "09:00", WedEndTime = "17:00",
                ThuStartTime = "09:00", ThuEndTime = "17:00", FriStartTime = "09:00", FriEndTime = "16:30", UserId = NewId()
            };
            // The second save for the same TrustId updates the stored hours instead of adding a
            // second record. The changed Friday end and the new Saturday start are read back, and
            // WeekDayTime keeps its value.
            WebManagement.WorkingHourSave(hours);
            hours.FriEndTime = "15:00"; hours.SatStartTime = "10:00";
            WebManagement.WorkingHourSave(hours);
            var read = WebManagement.GetWorkingHoursById(trust);
            Assert.Equal("15:00", read.FriEndTime);
            Assert.Equal("10:00", read.SatStartTime);
            Assert.Equal("16:00", read.WeekDayTime);
        }

        [Fact]
        public void MonthlyClosureClosesChecksAndReopensAMonth()
        {
            string user = NewId();
            LogIn(user, Role.NM);
            // Next(0, 800) gives 0 to 799, so the year falls between 2100 and 2899. A year that
            // far ahead is unlikely to have a closure from another run.
            int year = 2100 + new Random().Next(0, 800);
            WebManagement.SaveActivityClosure(year, 4, user);
            // Closing the same month twice is refused with UserException.
            Assert.Throws<UserException>(() => WebManagement.SaveActivityClosure(year, 4, user));
            // CheckActivityClosed returns the string "1" for a date in a closed month and "0"
            // otherwise. 1 May is just outside the closed April.
            Assert.Equal("1", APIManagement.CheckActivityClosed(new DateTime(year, 4, 20)));
            Assert.Equal("0", APIManagement.CheckActivityClosed(new DateTime(year, 5, 1)));
            var months = WebManagement.GetActivityMonth(year).Tables[0];
            Assert.Equal(12, months.Rows.Count);
            // Rows are zero-based, so row 3 is April, the fourth of the 12 month rows.
            Assert.Equal(true, months.Rows[3]["IsClosed"]);
            // ActivityYear is a string, so the year is compared as text.
            var closure = WebManagement.GetClosureDetails().Values.Single(c => c.ActivityYear == year.ToString());
            WebManagement.ClosureDelete(closure.ClosureId);
            // Deleting the closure reopens April.
            Assert.Equal("0", APIManagement.CheckActivityClosed(new DateTime(year, 4, 20)));
        }

        [Fact]
        public void ActivityTaskMasterIsMaintained()
        {
            string user = NewId();
            // Task master saves run as a signed-in user with the NM role.
            LogIn(user, Role.NM);
            string type = Id(Master.activitytype, "Administration");
            string name = "Task " + Guid.NewGuid().ToString("N");
            WebManagement.MaintainTaskSave(new MaintainTask { ActivityTypeId = type, ActivityTask = name, IsFavourite = true, UserId = user });
            WebManagement.MaintainTaskSave(new MaintainTask { ActivityTypeId = type, ActivityTask = name + "b", IsFavourite = false, UserId = user });
            // A task name that already exists for the type is refused with UserException.
            Assert.Throws<UserException>(() => WebManagement.MaintainTaskSave(new MaintainTask { ActivityTypeId = type, ActivityTask = name, UserId = user }));

            var task = ListManager.MaintTaskList.Values.Single(t => t.ActivityTask == name);
            Assert.True(task.IsFavourite);
            var edited = WebManagement.GetActivityTaskById(task.TaskId);
            edited.UserId = user;
            WebManagement.MaintainTaskSave(edited); // an edit saves back the type it read
            Assert.Equal(type, WebManagement.GetActivityTaskById(task.TaskId).ActivityTypeId);
            // Both saved tasks start with the generated name, since the second one is that name
            // plus "b".
            Assert.Equal(2, WebManagement.GetActivityTaskListByActivitytype(type).Count(t => t.activitytaskname.StartsWith(name)));
            WebManagement.MaintTaskDelete(task.TaskId);
            // After the delete, the lookup by id returns null and the cached task list no longer
            // holds the task.
            Assert.Null(WebManagement.GetActivityTaskById(task.TaskId));
            Assert.DoesNotContain(WebManagement.GetActivityTasks().Values, t => t.ActivityTask == name);
        }

        [Fact]
        public void HcpAndAnaPreferencesAreSaved()
        {
            string user = NewId();
            User hcp = NewUser("pref", Role.HCP), ana = NewUser("pref", Role.ANA);
            // The HCP preference is read back through UserGet as IsHCPHasViewTaskAccess.
            WebManagement.SaveHCPPreference(new PreferenceData { HCPId = hcp.UserId, IsHCPHasViewTaskAccess = true, UserId = user });
            WebManagement.SaveANAPreference(new PreferenceData { ANAId = ana.UserId, MappingANAId = NewId(), IsReceiveAlerts = true, UserId = user });
            Assert.True(UserManagement.UserGet(hcp.UserId).IsHCPHasViewTaskAccess);
            // IsReceiveAlerts from the ANA preference comes back as IsReceiveSMSAlerts.
            Assert.True(WebManagement.GetUserDataForSMS(ana.UserId).IsReceiveSMSAlerts);
            // A second save for the same ANA, without a mapping, turns the alerts off again.
            WebManagement.SaveANAPreference(new PreferenceData { ANAId = ana.UserId, IsReceiveAlerts = false, UserId = user });
            Assert.False(WebManagement.GetUserDataForSMS(ana.UserId).IsReceiveSMSAlerts);
        }

        [Fact]
        public void FormPackAssociationsAndTubeFeedDataAreKeptPerActivity()
        {
            string id = SaveActivity(NewId(), "Tube Feeding Training", "Gus Hart");
            var forms = WebManagement.GetFormDetails();
            Assert.Equal(3, forms.Count);
            Assert.True(WebManagement.SaveFormAssociation(new PDFInput { activityid = id, formid = forms[0].id, filepath = "c:/f/a.pdf" }));
            // Only this link sets numberofattendees; the web and API saves both return true.
            Assert.True(APIManagement.SaveFormAssociation(new PDFInput { activityid = id, formid = forms[1].id, filepath = "c:/f/b.pdf", numberofattendees = "3" }));
            // Getfilename returns the stored path as it was given, not the URL form.
            Assert.Equal("c:/f/b.pdf", APIManagement.Getfilename(new PDFInput { activityid = id, formid = forms[1].id }));

            var links = APIManagement.GetFormassociationData(new FormAssociationInput { activityid = id });
            Assert.Equal(2, links.Count);
            // The API association data leaves formpath empty for each link and puts the URL in
            // filename.
            Assert.All(links, l => Assert.Equal("", l.formpath));
            Assert.Contains(links, l => l.filename.StartsWith("http://localhost/") && l.filename.EndsWith("/a.pdf"));
            Assert.Equal(2, WebManagement.GetFormassociationData(id).Count);
            // The table form holds the bare file name. Sorted, "b.pdf" comes after "a.pdf".
            Assert.Equal("b.pdf", WebManagement.GetFormassociationDataTable(id).Rows.Cast<System.Data.DataRow>().Select(r => r["filename"].ToString()).OrderBy(x => x).Last());
            // The activity source is "Telephone" because SaveActivity always saves that source.
            Assert.Equal("Telephone", WebManagement.GetFormInput(id).activitysource);

            Assert.True(APIManagement.SetFormData(new TubeData { activityId = id, tubeFeed = "PEG", size = "14", manufacturer = "Acme", site = "Left", dateInserted = "01-02-2030" }));
            // The web save of tube data for the same activity replaces the earlier values.
            // GetFormData then returns "RIG" and size "12", not "PEG" and "14".
            Assert.True(WebManagement.SaveTubeFeed(new TubeData { activityId = id, tubeFeed = "RIG", size = "12" }));
            var tube = APIManagement.GetFormData(id);
            Assert.Equal("RIG", tube.tubeFeed);
            Assert.Equal("12", WebManagement.GetTubeFeedDetails(id).size);
            // A year-first dateInserted makes SetFormData return false instead of throwing.
            Assert.False(APIManagement.SetFormData(new TubeData { activityId = id, dateInserted = "2030-02-01" }));
        }

        [Fact]
        public void PatientIndexIsFilledSearchedAndCleared()
        {
            // The surname is "Zed" plus 8 random hex digits, so only the patients made here match
            // it.
            string type = NewId(), otherType = NewId(), surname = "Zed" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var first = new Patient { PatientId = NewId(), FirstName = "Holly", LastName = surname, PatientTypeId = type, TrustId = NewId(), PatientHospitalNumber = "9434765919", AdultPaediatric = "A", DateOfBirth = new DateTime(1970, 5, 1) };
            var second = new Patient { PatientId = NewId(), FirstName = "Ivan", LastName = surname, PatientTypeId = otherType, TrustId = NewId(), PatientHospitalNumber = "9434765920", AdultPaediatric = "P", DateOfBirth = new DateTime(2015, 1, 9) };
            // This patient shares the first patient's type but has a different surname: "Yew"
            // followed by the same 8 digits. A surname search therefore leaves it out.
            var sameType = new Patient { PatientId = NewId(), FirstName = "Jon", LastName = "Yew" + surname.Substring(3), PatientTypeId = type, TrustId = NewId(), PatientHospitalNumber = "9434765921", AdultPaediatric = "A", DateOfBirth = new DateTime(1971, 2, 3) };
            foreach (var p in new[] { first, second, sameType })
            {
                p.AddressPostcode = "LS1 4AB"; p.PatientStatusId = NewId(); p.PatientStatusDescription = "Active";
                p.PatientSubmissionStatusId = NewId(); p.PatientSubmissionStatusDescription = "Submitted";
                p.PatientTypeDescription = "Home Enteral Feeding"; p.DischargeReceivingHcpId = NewId();
            }
            // The batch add is followed by a single add of the same patient with a new first name.
            // Only two records match the surname afterwards, so the second add replaces the first
            // record instead of adding a duplicate.
            PatientLuceneSearch.AddUpdateLuceneIndex(new[] { first, second, sameType });
            first.FirstName = "Hollie";
            PatientLuceneSearch.AddUpdateLuceneIndex(first);

            var byName = PatientLuceneSearch.Search(new PatientSearch { LastName = surname });
            Assert.Equal(2, byName.Count);
            Assert.Contains(byName, p => p.FirstName == "Hollie" && p.DateOfBirth == new DateTime(1970, 5, 1));
            // Adding the type to the surname search narrows the result to the first patient.
            Assert.Single(PatientLuceneSearch.SearchAPI(new PatientSearch { LastName = surname, PatientTypeId = type }));
            Assert.Equal(2, PatientLuceneSearch.GetAllIndexRecords().Count(p => p.LastName == surname));
            // The type id is passed upper-cased and still matches the first patient.
            var api = APIManagement.SearchPatient(type.ToUpper(), surname);
            Assert.Equal(first.PatientId, api.patients.Single().id);

            PatientLuceneSearch.ClearLuceneIndexRecord(second.PatientId);
            // Runs after a single record is cleared; the test then expects one record left for the
            // surname.
            PatientLuceneSearch.Optimize();
            Assert.Single(PatientLuceneSearch.GetAllIndexRecords(), p => p.LastName == surname);
            // Clears the whole index, not just this test's records, so nothing is left afterwards.
            Assert.True(PatientLuceneSearch.ClearLuceneIndex());
            Assert.Empty(PatientLuceneSearch.GetAllIndexRecords());
        }
    

        [Fact]
        public void StaffListsNameNurseManagersAnasAndHcps()
        {
            User nm = NewUser("nm", Role.NM), ana = NewUser("ana", Role.ANA), hcp = NewUser("hcp", Role.HCP);
            // A user with the NM role appears in the ANA admin list with its id, first name and
            // user name.
            Assert.Contains(APIManagement.GetANAAdminList().anaadminlist, a => a.id == nm.UserId && a.firstname == nm.FirstName && a.username == nm.Username);
            Assert.Contains(WebManagement.GetANAList().Rows.Cast<DataRow>(), r => r["UserId"].ToString() == ana.UserId);
            Assert.Equal(ana.FirstName + " " + ana.LastName, WebManagement.GetANANameByUserId(ana.UserId));
            // For a user who is not an ANA, the lookup returns an empty string rather than null.
            Assert.Equal("", WebManagement.GetANANameByUserId(hcp.UserId));

            // The HCP list is cached, so it has to be refreshed after NewUser before the new HCP
            // can be looked up by key.
            ListManager.RefreshHCPDataList();
            Assert.Equal(hcp.FirstName + " " + hcp.LastName, ListManager.HCPDataList[hcp.UserId].Name);
            Assert.False(ListManager.HCPDataList.ContainsKey(ana.UserId));

            var users = APIManagement.GetUserList();
            // An ANA entry is formatted as "First Last : email".
            Assert.Contains(users.analist, a => a.id == ana.UserId && a.formattedresult == ana.FirstName + " " + ana.LastName + " : " + ana.EmailAddress);
            Assert.Contains(users.hcplist, h => h.id == hcp.UserId);
            Assert.DoesNotContain(users.hcplist, h => h.id == ana.UserId);
            Assert.Equal("0", users.status);
        }

        [Fact]
        public void TrustsAreFoundForRecipientsByNameOrPostcode()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Both trust names contain the tag, but only the north postcode does.
            string north = NewTrust("North " + tag, isSetup: true, postcode: "NN1 " + tag), south = NewTrust("South " + tag, isSetup: true, postcode: "SS2 1AA");
            var found = WebManagement.TrustSearchData(tag);
            // The search by tag is expected to return north before south, and the ids are compared
            // in order.
            Assert.Equal(new[] { north, south }, found.Select(t => t.id));
            // quickdetails is "name : postcode", for example "North ab12cd34 : NN1 ab12cd34".
            Assert.Equal("North " + tag + " : NN1 " + tag, found[0].quickdetails);
            Assert.True(found[0].issetup);
            // The out-of-hours search by the north postcode returns only the north trust.
            Assert.Equal(new[] { north }, WebManagement.TrustDataOofH("NN1 " + tag).Select(t => t.id));
            Assert.Contains(WebManagement.GetTrustData(), t => t.id == south && t.trustname == "South " + tag);
        }

        [Fact]
        public void ActivityRecipientsArePatientsHcpsAndTrustsWithTheirDetails()
        {
            string ana = NewId(), tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Patient patient = NewPatient("Ann", "Smith" + tag);
            User hcp = NewUser("recipient", Role.HCP);
            string trust = NewTrust("Trust " + tag, isSetup: true, postcode: "TT1 1AA");
            // The recipient id is a real patient, user or trust id, so the list can fill in that
            // record's details.
            string forPatient = SaveActivity(ana, "Tube Change", "Ann Smith" + tag, null, "Patient", patient.PatientId);
            string forHcp = SaveActivity(ana, "Troubleshooting", "Dr Who", null, "HCP", hcp.UserId);
            string forTrust = SaveActivity(ana, "Administration", "Trust " + tag, null, "Trust", trust);

            string today = DateTime.Today.ToString("dd/MM/yyyy");
            var list = APIManagement.GetActivityList(new ActivitylistInput { anaid = ana, daterequestedfrom = today, daterequestedto = today }).activities;
            var toPatient = list.Single(a => a.activityid == forPatient);
            Assert.Equal("Ann Smith" + tag, toPatient.activityrecipientname);
            Assert.Equal("17/05/1980", toPatient.dob);
            // The hospital number is grouped with "### ### ####", so 9123456789 reads "912 345
            // 6789". The lower-case postcode saved by NewPatient is shown upper-cased.
            Assert.Equal("Ann Smith" + tag + " : " + long.Parse(patient.PatientHospitalNumber).ToString("### ### ####") + " : 17/05/1980 : LS1 4AB", toPatient.patientinformation.formattedresult);
            // For an HCP recipient, the name comes from the user record as "First, Last"; the "Dr
            // Who" passed to the save is not shown.
            Assert.Equal(hcp.FirstName + ", " + hcp.LastName, list.Single(a => a.activityid == forHcp).activityrecipientname);
            Assert.Equal("Trust " + tag, list.Single(a => a.activityid == forTrust).activityrecipientname);
            var web = WebManagement.ViewTaskListData(new ViewTaskList { userid = ana, role = "ANA", showtoday = "True", leavetask = "False" });
            // The web task list shows the HCP as "First Last" without the comma. The list is
            // sorted so that row order does not matter.
            Assert.Equal(new[] { "Ann Smith" + tag, hcp.FirstName + " " + hcp.LastName, "Trust " + tag }.OrderBy(x => x),
                web.Rows.Cast<DataRow>().Select(r => r["FirstName"].ToString()).OrderBy(x => x));

            var managed = WebManagement.ManageActivityDta(forPatient).activities.Single();
            Assert.Equal("Ann Smith" + tag, managed.activityrecipienttname);
            Assert.Equal("17/05/1980", managed.dob);
            // A trust recipient is shown by its trust name on the manage screen as well.
            Assert.Equal("Trust " + tag, WebManagement.ManageActivityDta(forTrust).activities.Single().activityrecipienttname);
        }

        [Fact]
        public void PatientRecipientIsCheckedByNameAndFeedsListedByProductType()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Patient patient = NewPatient("Cora", "Bell" + tag);
            // A patient whose surname only begins with "Bell" plus the tag, to show that a prefix
            // does not match.
            NewPatient("Cora", "Bellamy" + tag);
            string source = Id(Master.activitysoruce, "Telephone");
            // The name is given in lower case and still matches "Cora Bell…" exactly, but not
            // "Cora Bellamy…".
            Assert.Equal(patient.PatientId, APIManagement.CheckUsers(source, "-", "cora bell" + tag).patients.Single().id);
            // With no match, patients is null rather than an empty list.
            Assert.Null(APIManagement.CheckUsers(source, "-", "Nobody Bell" + tag + "x").patients);
            Patient namesake = NewPatient("Cora", "Bell" + tag);
            // Two patients with the same name are both returned; the ids are sorted before
            // comparing.
            Assert.Equal(new[] { patient.PatientId, namesake.PatientId }.OrderBy(x => x), APIManagement.CheckUsers(source, "-", "cora bell" + tag).patients.Select(p => p.id).OrderBy(x => x));

            // The product type is found by its "FEED" shortcode, and PatientFeedSearch filters by
            // the same shortcode.
            string feedType = ListManager.ProductTypeList.Values.First(t => t.ProductTypeShortcode == "FEED").ProductTypeId;
            string product = NewProduct("Feed " + tag, feedType);
            PatientManagement.PatientProductSave(new PatientProduct
            {
                PatientId = patient.PatientId, ProductId = product, ProductTypeId = feedType, FeedCasesPerMonth = 4, FeedVolumePer24Hours = 1500
            }, NewId());
            var feeds = WebManagement.PatientFeedSearch(patient.PatientId, "FEED");
            Assert.Equal("Feed " + tag, feeds.Rows.Cast<DataRow>().Single()["ProductDescription"]);
            // The same patient has no "PLASTIC" products, so that search returns no rows.
            Assert.Empty(WebManagement.PatientFeedSearch(patient.PatientId, "PLASTIC").Rows);
            // A null patient id gives a table with no columns at all.
            Assert.Equal(0, WebManagement.PatientFeedSearch(null, "FEED").Columns.Count);
            Assert.NotEmpty(WebManagement.GetRegionData().Tables[0].Rows);
        }
    }
}
