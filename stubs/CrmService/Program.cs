// Stand-in for the CRM's two WCF services that BusinessLogic.CRM.CrmServiceWrapper calls:
// IERegService (patient and dietitian registrations and amendments, existence checks, migrated
// notice) and IEregIntService (patient data, search, order request, pump uplift, amendments,
// pump check, managing HCP, in-progress orders). Written from those callers and the contract
// types in BusinessLogic/CrmWcfServiceProxy and CrmWcfIntegrationServiceProxy only.
// It keeps in memory what it is sent and answers from that: registrations get contact and product
// references of their own, existence checks and reads answer from the patients, dietitians and
// pump serials it holds. A request missing what it needs is answered with Status "ERROR".
// Both services on basicHttpBinding, no security, at
//   http://127.0.0.1:<port>/CrmService/ERegService and http://127.0.0.1:<port>/CrmService/EregIntService
//   mono CrmService.exe <port>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy;
using Int = GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy;

namespace CrmService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string baseAddress = "http://127.0.0.1:" + int.Parse(args[0]) + "/CrmService/";
            var host = new ServiceHost(new Crm(), new Uri(baseAddress));
            // One binding object per endpoint: Mono's listener hands each request to one of them only.
            host.AddServiceEndpoint(typeof(IERegService), Binding(), "ERegService");
            host.AddServiceEndpoint(typeof(Int.IEregIntService), Binding(), "EregIntService");
            host.Open();
            Console.WriteLine("CRM stand-in on " + baseAddress);
            Thread.Sleep(Timeout.Infinite);
        }

        private static BasicHttpBinding Binding()
        {
            return new BasicHttpBinding(BasicHttpSecurityMode.None) { MaxReceivedMessageSize = 16 * 1024 * 1024 };
        }
    }

    /// <summary>A patient contact as the CRM holds it: the string fields it was last sent, by name.</summary>
    internal class Contact
    {
        public string ContactId = Guid.NewGuid().ToString();
        public Dictionary<string, string> Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<Product> Products = new List<Product>();
        public List<AdditionalDeliveryAddressRequest> Addresses = new List<AdditionalDeliveryAddressRequest>();
        public List<string> PumpSerials = new List<string>();
        public List<Int.FurtherInformationData> Notes = new List<Int.FurtherInformationData>();
        public Amendment LastAmendment;
        public bool IsMigrated;

        public string this[string name]
        {
            get { string value; return Fields.TryGetValue(name, out value) ? value : null; }
        }
    }

    internal class Product
    {
        public string Reference = Guid.NewGuid().ToString();
        public PatientProductRequest Request;
        public bool IsHistoric;
    }

    internal class Amendment
    {
        public string AmendmentId = Guid.NewGuid().ToString();
        public DateTime Date = DateTime.Now;
        public string RequestedBy, Status = "Pending", ProcessedBy, ProcessedByComment;
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class Crm : IERegService, Int.IEregIntService
    {
        private readonly object sync = new object();
        private readonly List<Contact> patients = new List<Contact>();
        private readonly List<Contact> dietitians = new List<Contact>();
        private readonly HashSet<string> migrated = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        #region IERegService

        public PatientRegistrationResponse CreatePatientRegistration(CreatePatientRegistrationRequest request)
        {
            lock (sync)
            {
                var response = new PatientRegistrationResponse { PatientProducts = new PatientProductsResponse() };
                response.Status = Check(Required(request.NHSNumber, "ERR0101", "NHS number is required"),
                    Required(request.LastName, "ERR0102", "Last name is required"),
                    patients.Any(p => Same(p["NHSNumber"], request.NHSNumber)) ? Fail("ERR0103", "A patient with this NHS number already exists") : null);
                if (response.Status.Code != "OK") return response;

                var contact = new Contact();
                Copy(request, contact.Fields, null);
                contact.Addresses.AddRange(request.AdditionalDeliveryAddresses ?? new CreateAdditionalDeliveryAddressRequest());
                AddProducts(contact, request.PatientProducts, request.PumpScans, response.PatientProducts);
                AddNote(contact, request.DietitianNotesForH2H, request.DieticianCompletingFormId);
                patients.Add(contact);
                return response;
            }
        }

        public PatientAmendmentResponse CreatePatientAmendment(CreatePatientAmendmentRequest request)
        {
            lock (sync)
            {
                var response = new PatientAmendmentResponse { PatientProducts = new PatientProductsResponse() };
                Contact contact = patients.FirstOrDefault(p => Same(p.ContactId, request.ContactReferenceId));
                response.Status = Check(contact == null ? Fail("ERR0201", "Contact not found: " + request.ContactReferenceId) : null);
                if (contact == null) return response;

                // Only the fields named in the change set are taken; a product sent with a reference
                // replaces the one held, and quantity 0 ends it.
                Copy(request, contact.Fields, request.FieldChangeSet);
                contact.Addresses.AddRange(request.AdditionalDeliveryAddresses ?? new CreateAdditionalDeliveryAddressRequest());
                foreach (PatientProductRequest sent in request.PatientProducts ?? new CreatePatientProductsRequest())
                {
                    Product held = contact.Products.FirstOrDefault(p => !string.IsNullOrEmpty(sent.PatientProductReferenceId) && Same(p.Reference, sent.PatientProductReferenceId));
                    if (held == null) continue;
                    held.Request = sent;
                    held.IsHistoric = sent.Quantity == "0";
                }
                AddProducts(contact, (request.PatientProducts ?? new CreatePatientProductsRequest()).Where(p => string.IsNullOrEmpty(p.PatientProductReferenceId)),
                    request.PumpScans, response.PatientProducts);
                if (Changed(request.FieldChangeSet, "dietitiannotesforh2h")) AddNote(contact, request.DietitianNotesForH2H, request.DieticianCompletingFormId);
                contact.LastAmendment = new Amendment { RequestedBy = request.DieticianCompletingFormId };
                response.AmendmentId = contact.LastAmendment.AmendmentId;
                return response;
            }
        }

        public ContactMigratedResponse UpdateContactAsMigrated(UpdateContactAsMigratedRequest request)
        {
            lock (sync)
            {
                var response = new ContactMigratedResponse { Status = Check(Required(request.ContactId, "ERR0301", "Contact id is required")) };
                if (response.Status.Code != "OK") return response;
                migrated.Add(request.ContactId);
                patients.Where(p => Same(p.ContactId, request.ContactId)).ToList().ForEach(p => p.IsMigrated = true);
                return response;
            }
        }

        public CheckPatientExistsResponse CheckPatientExistence(CheckPatientExistsRequest request)
        {
            lock (sync)
            {
                var response = new CheckPatientExistsResponse { Status = Check(Required(request.NHSNumber, "ERR0101", "NHS number is required")) };
                response.PatientExists = patients.Any(p => Same(p["NHSNumber"], request.NHSNumber)) ? "true" : "false";
                return response;
            }
        }

        public DietitianRegistrationResponse CreateDietitianRegistration(CreateDieititianRegistrationRequest request)
        {
            lock (sync)
            {
                var response = new DietitianRegistrationResponse();
                Contact existing = dietitians.FirstOrDefault(d => Same(d["Username"], request.Username));
                response.Status = Check(Required(request.Username, "ERR0220", "Username is required"),
                    existing != null ? Fail("ERR0223", "A dietitian with this username already exists") : null);
                if (existing != null) response.ExistingContactId = existing.ContactId;
                if (response.Status.Code != "OK") return response;

                var contact = new Contact();
                Copy(request, contact.Fields, null);
                dietitians.Add(contact);
                return response;
            }
        }

        public DietitianAmendmentResponse CreateDietitianAmendment(CreateDieititianAmendmentRequest request)
        {
            lock (sync)
            {
                Contact contact = dietitians.FirstOrDefault(d => Same(d.ContactId, request.ContactReferenceId));
                var response = new DietitianAmendmentResponse { Status = Check(contact == null ? Fail("ERR0231", "Dietitian not found: " + request.ContactReferenceId) : null) };
                if (contact != null) Copy(request, contact.Fields, request.FieldChangeSet);
                return response;
            }
        }

        public CheckDietitianExistsResponse CheckDietitianExistence(CheckDietitianExistsRequest request)
        {
            return new CheckDietitianExistsResponse();
        }

        #endregion

        #region IEregIntService

        public string TestPing()
        {
            return "OK";
        }

        public Int.PatientData GetPatientData(string PatientCRMReference, string ReferringTrust, string ReceivingTrust)
        {
            lock (sync)
            {
                Contact c = Find(PatientCRMReference);
                if (c == null) return null;
                return new Int.PatientData
                {
                    PatientDetails = Details(c),
                    MoreAddress = Addresses(c),
                    NotesHistory = c.Notes.ToArray(),
                    PatientMaterialData = c.Products.Select(p => Material(c, p)).ToArray(),
                    PumpData = Pumps(c)
                };
            }
        }

        public Int.CancelAmendmentResponse CancelAmendment(string Id, string Reason, string RejectedByHcpCrmRef)
        {
            lock (sync)
            {
                Contact c = Find(Id);
                if (c != null && c.LastAmendment != null && c.LastAmendment.Status == "Pending")
                {
                    c.LastAmendment.Status = "Cancelled";
                    c.LastAmendment.ProcessedBy = RejectedByHcpCrmRef;
                    c.LastAmendment.ProcessedByComment = Reason;
                }
                return new Int.CancelAmendmentResponse();
            }
        }

        public Int.NewPatientData[] NewPatientCheck(string NHSNumber, string FirstName, string LastName, string DOB)
        {
            lock (sync)
            {
                // DOB comes as ddMMyyyy followed by "0000"; a criterion left empty matches all.
                if (string.IsNullOrEmpty(NHSNumber) && string.IsNullOrEmpty(FirstName) && string.IsNullOrEmpty(LastName) && string.IsNullOrEmpty(DOB))
                {
                    return new Int.NewPatientData[0];
                }
                string dob = string.IsNullOrEmpty(DOB) ? null : DOB.Substring(0, 8);
                return patients.Where(p => Match(p["NHSNumber"], NHSNumber) && Match(p["FirstName"], FirstName) && Match(p["LastName"], LastName)
                        && (dob == null || Date(p["DateOfBirth"], "ddMMyyyy") == dob))
                    .Select(p => new Int.NewPatientData
                    {
                        ContactId = p.ContactId,
                        FirstName = p["FirstName"],
                        LastName = p["LastName"],
                        NHSNumber = p["NHSNumber"],
                        Gender = Gender(p["Gender"]),
                        DateOfBirth = Date(p["DateOfBirth"], "yyyy-MM-dd"),
                        Emailaddress = p["Email"],
                        ContactNumber = p["ContactNumber"],
                        ManagingTrust = p["TrustNameId"],
                        ManagingHCPFirstName = Hcp(p)?["FirstName"],
                        ManagingHCPLastName = Hcp(p)?["LastName"]
                    }).ToArray();
            }
        }

        public Int.NewPumpUpliftRequest PumpUplift(string ContactId)
        {
            lock (sync)
            {
                Contact c = Find(ContactId);
                return c == null ? null : new Int.NewPumpUpliftRequest { Pumps = Pumps(c), MoreAddress = Addresses(c) };
            }
        }

        public Int.NewOrderRequest OrderRequest(string ContactId)
        {
            lock (sync)
            {
                Contact c = Find(ContactId);
                if (c == null) return null;
                return new Int.NewOrderRequest
                {
                    PatientMaterials = c.Products.Where(p => !p.IsHistoric && !IsPump(p)).Select(p => Material(c, p)).ToArray(),
                    MoreAddress = Addresses(c)
                };
            }
        }

        public Int.RejectedAmendmentData RejectedAmendmentDetails(string ContactId)
        {
            lock (sync)
            {
                Contact c = Find(ContactId);
                if (c == null || c.LastAmendment == null) return null;
                Amendment a = c.LastAmendment;
                return new Int.RejectedAmendmentData
                {
                    AmednmentDate = a.Date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    RequestedBy = a.RequestedBy,
                    Status = a.Status,
                    ProcessedBy = a.ProcessedBy,
                    ProcessedByComment = a.ProcessedByComment,
                    ProcessedByCommentName = a.ProcessedByComment == null ? null : "Cancellation reason"
                };
            }
        }

        public bool IsPumpValid(string PumpSerialNumber)
        {
            lock (sync)
            {
                return patients.Any(p => p.PumpSerials.Any(s => Same(s, PumpSerialNumber)));
            }
        }

        public bool UpdatePatientHCP(string ContactId, string HcpCrmReference)
        {
            lock (sync)
            {
                Contact c = Find(ContactId);
                if (c == null) return false;
                c.Fields["CommunityDieticianId"] = HcpCrmReference;
                return true;
            }
        }

        public Int.InProgressOrders[] GetInProgressOrders(string ContactId)
        {
            lock (sync)
            {
                // Every current product that is not on hold stands for one order in progress.
                Contact c = Find(ContactId);
                if (c == null) return new Int.InProgressOrders[0];
                return c.Products.Where(p => !p.IsHistoric && p.Request.ERegistrationOnHold != "1").Select(p => new Int.InProgressOrders
                {
                    OrderId = p.Reference,
                    OrderNumber = "ORD-" + p.Reference.Substring(0, 8).ToUpperInvariant(),
                    Product = p.Request.ProductListNo,
                    Quantity = p.Request.Quantity,
                    ShipDate = Delivery(c, p),
                    DeliveryDate = Delivery(c, p),
                    DeliveryLink = "",
                    Status = "In progress"
                }).ToArray();
            }
        }

        // The Task forms of the generated interfaces; the host dispatches each action once.
        public Task<string> TestPingAsync() { return Task.FromResult(TestPing()); }
        public Task<Int.PatientData> GetPatientDataAsync(string a, string b, string c) { return Task.FromResult(GetPatientData(a, b, c)); }
        public Task<Int.CancelAmendmentResponse> CancelAmendmentAsync(string a, string b, string c) { return Task.FromResult(CancelAmendment(a, b, c)); }
        public Task<Int.NewPatientData[]> NewPatientCheckAsync(string a, string b, string c, string d) { return Task.FromResult(NewPatientCheck(a, b, c, d)); }
        public Task<Int.NewPumpUpliftRequest> PumpUpliftAsync(string a) { return Task.FromResult(PumpUplift(a)); }
        public Task<Int.NewOrderRequest> OrderRequestAsync(string a) { return Task.FromResult(OrderRequest(a)); }
        public Task<Int.RejectedAmendmentData> RejectedAmendmentDetailsAsync(string a) { return Task.FromResult(RejectedAmendmentDetails(a)); }
        public Task<bool> IsPumpValidAsync(string a) { return Task.FromResult(IsPumpValid(a)); }
        public Task<bool> UpdatePatientHCPAsync(string a, string b) { return Task.FromResult(UpdatePatientHCP(a, b)); }
        public Task<Int.InProgressOrders[]> GetInProgressOrdersAsync(string a) { return Task.FromResult(GetInProgressOrders(a)); }
        public Task<PatientRegistrationResponse> CreatePatientRegistrationAsync(CreatePatientRegistrationRequest r) { return Task.FromResult(CreatePatientRegistration(r)); }
        public Task<PatientAmendmentResponse> CreatePatientAmendmentAsync(CreatePatientAmendmentRequest r) { return Task.FromResult(CreatePatientAmendment(r)); }
        public Task<ContactMigratedResponse> UpdateContactAsMigratedAsync(UpdateContactAsMigratedRequest r) { return Task.FromResult(UpdateContactAsMigrated(r)); }
        public Task<CheckPatientExistsResponse> CheckPatientExistenceAsync(CheckPatientExistsRequest r) { return Task.FromResult(CheckPatientExistence(r)); }
        public Task<DietitianRegistrationResponse> CreateDietitianRegistrationAsync(CreateDieititianRegistrationRequest r) { return Task.FromResult(CreateDietitianRegistration(r)); }
        public Task<DietitianAmendmentResponse> CreateDietitianAmendmentAsync(CreateDieititianAmendmentRequest r) { return Task.FromResult(CreateDietitianAmendment(r)); }
        public Task<CheckDietitianExistsResponse> CheckDietitianExistenceAsync(CheckDietitianExistsRequest r) { return Task.FromResult(CheckDietitianExistence(r)); }

        #endregion

        #region Helpers

        private Contact Find(string contactId)
        {
            return patients.FirstOrDefault(p => Same(p.ContactId, contactId));
        }

        private Contact Hcp(Contact patient)
        {
            return dietitians.FirstOrDefault(d => Same(d.ContactId, patient["CommunityDieticianId"]));
        }

        private static void AddProducts(Contact contact, IEnumerable<PatientProductRequest> products, IEnumerable<PumpScanRequest> scans, PatientProductsResponse answer)
        {
            foreach (PatientProductRequest sent in products ?? new PatientProductRequest[0])
            {
                var product = new Product { Request = sent };
                contact.Products.Add(product);
                answer.Add(new PatientProductResponse { ERegPatientProductId = sent.ERegPatientProductId, PatientProductReferenceId = product.Reference });
            }
            contact.PumpSerials.AddRange((scans ?? new PumpScanRequest[0]).Where(s => !string.IsNullOrEmpty(s.PumpSerialNo)).Select(s => s.PumpSerialNo));
        }

        private static void AddNote(Contact contact, string notes, string hcp)
        {
            if (string.IsNullOrEmpty(notes)) return;
            contact.Notes.Add(new Int.FurtherInformationData { Notes = notes, NotesHCP = hcp, NotesDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) });
        }

        /// <summary>Copies the request's string fields (only those named in changeSet, when given).</summary>
        private static void Copy(object request, Dictionary<string, string> fields, string changeSet)
        {
            foreach (var property in request.GetType().GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                if (changeSet == null || Changed(changeSet, property.Name)) fields[property.Name] = (string)property.GetValue(request);
            }
        }

        private static bool Changed(string changeSet, string field)
        {
            return (changeSet ?? "").Split(',').Any(f => Same(f.Trim(), field));
        }

        private static Int.Patient Details(Contact c)
        {
            return new Int.Patient
            {
                CrmReference = c.ContactId,
                PatientHospitalNumber = c["NHSNumber"],
                FirstName = c["FirstName"],
                LastName = c["LastName"],
                DateOfBirth = Date(c["DateOfBirth"], "yyyy-MM-dd"),
                Age = Age(c["DateOfBirth"]),
                Gender = Gender(c["Gender"]),
                AdultPaediatric = c["PaediatricAdult"] == "0" ? "A" : "P",
                SalutationCrmReference = c["Title"],
                AddressLine1 = c["Address1"],
                AddressLine2 = c["Address2"],
                AddressLine3 = c["Address3"],
                AddressTown = c["City"],
                AddressPostcode = (c["PostcodeOuter"] + " " + c["PostcodeInner"]).Trim(),
                AddressCountryCrmReference = c["Country"],
                EmailAddress = c["Email"],
                ContactNumber = c["ContactNumber"],
                MobileNumber = c["MobileNumber"],
                CarerName = c["ContactCarer"],
                CarerTelephoneNumber = c["ContactNumberForCalls"],
                CarerTypeCrmReference = c["RelationshipToContact"],
                ConsentObtainedCrmReference = c["ConsentType"],
                IsConsentObtained = Flag(c["ConsentObtained"]),
                IsContactableByEmail = Flag(c["PatientConsentsToEmail"]),
                IsContactableBySms = Flag(c["PatientConsentsToSMS"]),
                PatientConsentNotObtainedReason = c["ReasonForNoPatientConsent"],
                ContactMethodCrmReference = c["PreferredContactMethod"],
                PrefferedLanguageCrmReference = c["PreferredContactLanguage"],
                Comments = c["DietitianNotesForH2H"],
                PatientStatusCrmReference = c["ERegPatientStatus"],
                TrustCrmReference = c["TrustNameId"],
                HcpCrmReference = c["CommunityDieticianId"],
                DischargeReferringHcpCrmReference = c["ReferringDieticianId"],
                DischargeReferringHospitalCrmReference = c["ReferringHospitalId"],
                GPCrmReference = c["GPSurgeryId"],
                GPContactCrmReference = c["GPNameId"],
                DischargeDeliveryInstructions = c["ERegistrationDeliveryInstruction"]
            };
        }

        private static Int.MoreAddressData[] Addresses(Contact c)
        {
            var main = new AdditionalDeliveryAddressRequest { Address1 = c["Address1"], Address2 = c["Address2"], Address3 = c["Address3"], City = c["City"], Country = c["Country"], PostcodeOuter = c["PostcodeOuter"], PostcodeInner = c["PostcodeInner"], AddressType = "Main" };
            return new[] { main }.Concat(c.Addresses).Select((a, i) => new Int.MoreAddressData
            {
                AddressId = c.ContactId.Substring(0, 30) + i.ToString("D6"),
                AddressLine1 = a.Address1,
                AddressLine2 = a.Address2,
                AddressLine3 = a.Address3,
                AddressCity = a.City,
                AddressCountry = a.Country,
                AddressPostCode = ((a.PostcodeOuter ?? "") + " " + (a.PostcodeInner ?? "")).Trim(),
                AddressTypeDescription = a.AddressType,
                IsMainAddress = i == 0 ? "true" : "false"
            }).ToArray();
        }

        private static Int.PatientMaterialDataRegiment Material(Contact c, Product p)
        {
            PatientProductRequest r = p.Request;
            bool feed = !string.IsNullOrEmpty(r.VolumePer24Hours);
            return new Int.PatientMaterialDataRegiment
            {
                CrmReference = p.Reference,
                ProductListNumber = r.ProductListNo,
                ProductName = r.ProductListNo,
                ProductDescription = r.ProductListNo,
                ProductTypeCrmReference = r.ProductType,
                Quantity = r.Quantity,
                PlasticQuantity = feed ? null : r.Quantity,
                FeedCasesPerMonth = feed ? r.Quantity : null,
                FeedVolumePer24Hours = r.VolumePer24Hours,
                FeedVolumeInformation = r.VolumeInformation,
                PlasticProductFrequencyTypeCrmReference = r.Frequency,
                PatientAddressTypeDescription = r.AddressType,
                PumpDeliveryDate = IsPump(p) ? Date(r.DeliveryDate, "yyyy-MM-dd") : null,
                EstimateDeliveryDate = Delivery(c, p),
                Orderingmultiple = "1",
                ProductOnHold = r.ERegistrationOnHold == "1" ? "true" : "false",
                ProductStatus = p.IsHistoric ? "false" : "true",
                IsHistoric = p.IsHistoric ? "1" : "0",
                ProductIsCytebexProduct = "1"
            };
        }

        private static Int.PumpData[] Pumps(Contact c)
        {
            return c.PumpSerials.Select(s => new Int.PumpData { PumpId = s, SerialNumber = s, PumpType = "Pump", IsPendingUplift = "false", AwaitingCollection = "false", LocationStatus = "With patient" }).ToArray();
        }

        /// <summary>A pump sent for delivery: the caller sends those with quantity 1 and a delivery date.</summary>
        private static bool IsPump(Product p)
        {
            return p.Request.Quantity == "1" && !string.IsNullOrEmpty(p.Request.DeliveryDate);
        }

        /// <summary>The first delivery: the pump's delivery date, else the date of discharge.</summary>
        private static string Delivery(Contact c, Product p)
        {
            return Date(string.IsNullOrEmpty(p.Request.DeliveryDate) ? c["DateOfDischarge"] : p.Request.DeliveryDate, "yyyy-MM-dd");
        }

        /// <summary>Re-writes a dd/MM/yyyy date the caller sent (any separator) in the given format.</summary>
        private static string Date(string sent, string format)
        {
            if (string.IsNullOrEmpty(sent) || sent.Length < 10) return null;
            DateTime date;
            return DateTime.TryParseExact(sent.Substring(0, 2) + sent.Substring(3, 2) + sent.Substring(6, 4), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date.ToString(format, CultureInfo.InvariantCulture) : null;
        }

        private static string Age(string dateOfBirth)
        {
            string iso = Date(dateOfBirth, "yyyy-MM-dd");
            if (iso == null) return null;
            DateTime born = DateTime.ParseExact(iso, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            int age = DateTime.Today.Year - born.Year;
            return (born.AddYears(age) > DateTime.Today ? age - 1 : age).ToString();
        }

        private static string Gender(string code)
        {
            return code == "1" ? "M" : code == "2" ? "F" : code;
        }

        private static string Flag(string value)
        {
            return value == "1" ? "true" : "false";
        }

        private static bool Same(string a, string b)
        {
            return !string.IsNullOrEmpty(a) && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Match(string held, string wanted)
        {
            return string.IsNullOrEmpty(wanted) || Same(held, wanted);
        }

        private static Error Required(string value, string code, string description)
        {
            return string.IsNullOrEmpty(value) ? Fail(code, description) : null;
        }

        private static Error Fail(string code, string description)
        {
            return new Error { Code = code, Description = description };
        }

        private static Status Check(params Error[] errors)
        {
            var found = errors.Where(e => e != null).ToList();
            return new Status { Code = found.Count == 0 ? "OK" : "ERROR", Errors = found };
        }

        #endregion
    }
}
