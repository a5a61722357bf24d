/*
 * Tests the file helpers end to end on disk. PDF templates are built here with iTextSharp, filled
 * by PDFHelper, and read back raw to check the text, the fields left over and the image count.
 * Excel exports are opened with EPPlus and checked cell by cell. Letter, guide, nurse-form and
 * temporary files are saved through a stream that returns at most two bytes per read, then read
 * back and compared. Other tests cover name checks, RTF letter merging, the patient cache and
 * feed-case rounding. A random suffix per instance keeps file names and patients apart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;
using Xunit;

namespace ERegistration.Tests
{
    /// <summary>
    /// The file side: PDF forms, CSV/Excel exports, letter and user guide files, nurse form files,
    /// letters from RTF templates, the patient cache and feed cases.
    /// </summary>
    public class FileHelperTests
    {
        // A 1x1 RGB PNG (no alpha, so one image object), the signature image.
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGgAAACEAIHJde6SAAAAAElFTkSuQmCC");

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own suffix for letter
        /// names, patient folders and cache keys.
        /// </summary>
        private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

        public FileHelperTests()
        {
            TestHost.NewContext();
        }

        /// <summary>A template PDF with text fields and push buttons of the given names.</summary>
        private static string MakeTemplate(string[] textFields, params string[] buttons)
        {
            // Each template gets a unique name under .data/run, and callers write the filled copy
            // next to it as template + ".filled.pdf".
            string path = Path.Combine(".data", "run", "form-" + Guid.NewGuid().ToString("N") + ".pdf");
            using (var file = new FileStream(path, FileMode.Create))
            {
                var document = new Document(PageSize.A4);
                PdfWriter writer = PdfWriter.GetInstance(document, file);
                document.Open();
                document.Add(new Paragraph("Form"));
                // Text fields are stacked downward from y=780 in 20-point steps, and each button
                // is 40 points high with a 50-point step. With three text fields, y ends at 720,
                // so the first button spans 680 to 720.
                float y = 780;
                foreach (string name in textFields)
                {
                    writer.AddAnnotation(new TextField(writer, new Rectangle(50, y, 400, y + 15), name).GetTextField());
                    y -= 20;
                }
                foreach (string name in buttons)
                {
                    writer.AddAnnotation(new PushbuttonField(writer, new Rectangle(50, y - 40, 150, y), name).Field);
                    y -= 50;
                }
                // Closing the document writes out the whole PDF while the file stream is still
                // open.
                document.Close();
            }
            return path;
        }

        /// <summary>The filled file's remaining fields, its page streams as text and its image count.</summary>
        private static string ReadFilled(string path, out string[] fields, out int images)
        {
            var reader = new PdfReader(path);
            fields = reader.AcroFields.Fields.Keys.ToArray();
            images = 0;
            var text = new StringBuilder();
            // Object numbers start at 1 because object 0 heads the free list in the
            // cross-reference table. Every stream that is not an image is decoded and added to the
            // text, so both page content and field appearance streams are searched.
            for (int i = 1; i < reader.XrefSize; i++)
            {
                var stream = reader.GetPdfObject(i) as PrStream;
                if (stream == null) continue;
                // Image XObjects are only counted and skipped, so their pixel data never ends up
                // in the text that gets searched.
                if (PdfName.Image.Equals(stream.Get(PdfName.Subtype))) { images++; continue; }
                text.Append(Encoding.ASCII.GetString(PdfReader.GetStreamBytes(stream)));
            }
            reader.Close();
            return text.ToString();
        }

        [Fact]
        public void Form1AndFormAAreFilledAndFlattened()
        {
            string template = MakeTemplate(new[] { "txtName", "txtNHS", "txtPostCode" }, "btnSignatureImage");
            string filled = template + ".filled.pdf";
            var form1 = new Form1Data { PatientName = "Jane Doe", PatientNHSNumber = "4857773456", PostCode = "AB1 2CD", Signature = Png };
            PDFHelper.FillPDFForms<Form1PDF>(form1, template, filled);
            string[] fields;
            int images;
            string text = ReadFilled(filled, out fields, out images);
            Assert.Contains("Jane Doe", text);
            Assert.Contains("4857773456", text);
            Assert.Contains("AB1 2CD", text);
            Assert.Equal(new[] { "btn1Replaced" }, fields); // the text fields are flattened; the stamped signature stays a read-only button
            // There is one signature in the data, so exactly one image object is expected.
            Assert.Equal(1, images);

            template = MakeTemplate(new[] { "txtVenue", "txtAttendees", "txtHCP1", "txtHCP2", "txtTitle1" }, "btnSignature", "btnSignature1");
            filled = template + ".filled.pdf";
            var formA = new FormAData
            {
                Venue = "Ward 7", Attendees = "31", Signature = Png, Signature1 = Png,
                HCPName = new List<string> { "Ann Lee", "Bob Ray", "Cy Dunn" }, HCPTitle = new List<string> { "Nurse" }
            };
            PDFHelper.FillPDFFormAData<FormAPDF>(formA, template, filled);
            text = ReadFilled(filled, out fields, out images);
            Assert.Contains("Ward 7", text);
            Assert.Contains("Ann Lee", text);
            Assert.Contains("Bob Ray", text);
            Assert.DoesNotContain("Cy Dunn", text);
            Assert.Contains("Nurse", text);
            Assert.Equal(new[] { "btn1Replaced" }, fields);
            // Two signatures give two images, and once stamped the buttons leave only the
            // btn1Replaced field.
            Assert.Equal(2, images);
        }

        [Fact]
        public void AttributeDrivenFillWritesTheNamedFields()
        {
            string template = MakeTemplate(new[] { "txtPatName", "txtNHS", "txtPostcode" });
            string filled = template + ".filled.pdf";
            // Properties are mapped to fields through their attributes. txtPostcode gets no value,
            // yet no fields are left afterwards, so the whole form is flattened.
            PDFHelper.FillPDFFormsTest(new Form3Data { PateintName = "John Roe", NHSnumber = "9434765919" }, template, filled);
            string[] fields;
            int images;
            string text = ReadFilled(filled, out fields, out images);
            Assert.Empty(fields);
            Assert.Contains("John Roe", text);
            Assert.Contains("9434765919", text);

            template = MakeTemplate(new[] { "chkRotationNA" });
            filled = template + ".filled.pdf";
            // The chk-prefixed field is made as a text field by MakeTemplate, so the value "Yes"
            // shows up as plain text.
            PDFHelper.FillPDFFormsTest(new Form2Data { RotationNA = "Yes" }, template, filled);
            Assert.Contains("Yes", ReadFilled(filled, out fields, out images));
        }

        private class TwiceNamedData
        {
            /// <summary>
            /// Both properties name the same control, and the attribute-driven fill rejects this
            /// with ArgumentException.
            /// </summary>
            [FormPDFControls("txtName")] public string First { get; set; }
            [FormPDFControls("txtName")] public string Second { get; set; }
        }

        [Fact]
        public void PdfFillRejectsBadInput()
        {
            string template = MakeTemplate(new[] { "txtVenue" });
            string filled = template + ".filled.pdf";
            var formA = new FormAData { Attendees = "many", HCPName = new List<string>(), HCPTitle = new List<string>() };
            // Attendees has to parse as a number, so "many" throws FormatException, and no output
            // file is left behind.
            Assert.Throws<FormatException>(() => PDFHelper.FillPDFFormAData<FormAPDF>(formA, template, filled));
            Assert.False(File.Exists(filled));
            Assert.Throws<ArgumentException>(() => PDFHelper.FillPDFFormsTest(new TwiceNamedData(), template, filled));
            // A missing template gives FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => PDFHelper.FillPDFForms<Form1PDF>(new Form1Data(), template + ".missing", filled));
        }

        private static ExcelWorksheet Report(byte[] workbook)
        {
            // Opens the exported bytes as a workbook and returns the sheet named "Report", which
            // every export in this test is read from.
            return new ExcelPackage(new MemoryStream(workbook)).Workbook.Worksheets["Report"];
        }

        [Fact]
        public void ExportsWriteCsvAndWorkbooksFromTheTemplate()
        {
            var table = new DataTable();
            table.Columns.Add("Ref");
            table.Columns.Add("Trust");
            table.Columns.Add("Patients");
            table.Rows.Add("r1", "North & West", "12");
            // The DBNull in the last column becomes an empty CSV field, which is why the row reads
            // "r2,South,".
            table.Rows.Add("r2", "South", DBNull.Value);

            string csv = Encoding.UTF8.GetString(ExcelHelper.ExportCSVFileFromDataTable(table));
            Assert.Equal(new[] { "Ref,Trust,Patients", "r1,North & West,12", "r2,South," }, csv.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));

            ExcelWorksheet grid = Report(ExcelHelper.ExportFromGrid(table));
            Assert.Equal("Ref", grid.Cells[1, 1].Value);
            Assert.Equal("HeaderStyle", grid.Cells[1, 3].StyleName);
            // The CSV export keeps the ampersand as it is, but the grid export HTML-encodes it as
            // &amp;.
            Assert.Equal("North &amp; West", grid.Cells[2, 2].Value);
            Assert.Equal("South", grid.Cells[3, 2].Value);

            ExcelWorksheet number = Report(ExcelHelper.ExportReportNumber(table));
            // ExportReportNumber leaves out the first column, so Trust lands in column 1 and the
            // patient count 12 in column 2.
            Assert.Equal("Trust", number.Cells[1, 1].Value);
            Assert.Equal("12", number.Cells[2, 2].Value);

            var adult = new ReportExpenditureData { AdultPaediatric = "A", Name = "Jane Doe", PatientHospitalNumber = "4857773456", AddressPostcode = "AB1", DischargeReceivingHcpName = "Dr A", ProductTypeDescription = "Feed", ListNumber = "L1", ProductDescription = "Feed 500ml", Quantity = 2, DispatchDate = "01/02/2020" };
            var child = new ReportExpenditureData { AdultPaediatric = "P", Name = "Tom Doe", PatientHospitalNumber = "9434765919", AddressPostcode = "CD2", DischargeReceivingHcpName = "Dr B", ProductTypeDescription = "Pump", ListNumber = "L2", ProductDescription = "Pump X", Quantity = 1, DispatchDate = "02/02/2020" };
            // The child is listed first, but the sheet puts Adults first: the Adults heading is at
            // row 2 with Jane Doe at row 3, and the Paediatrics heading is at row 5 with Tom Doe
            // at row 6. Column 12 reads N/A on the paediatric row.
            ExcelWorksheet spend = Report(ExcelHelper.ExportReportExpenditure(new List<ReportExpenditureData> { child, adult }));
            Assert.Equal("Adults", spend.Cells[2, 1].Value);
            Assert.Equal("Jane Doe", spend.Cells[3, 1].Value);
            Assert.Equal("Paediatrics", spend.Cells[5, 1].Value);
            Assert.Equal("Tom Doe", spend.Cells[6, 1].Value);
            Assert.Equal("N/A", spend.Cells[6, 12].Value);
            // None of the exports leaves a working file in the temporary folder.
            Assert.Empty(Directory.GetFiles(ConfigurationHelper.AppSettingTemporaryFolderLocation));
        }

        [Fact]
        public void ExportsRejectMissingData()
        {
            // Null tables and an empty expenditure list are all refused with UserException instead
            // of producing an empty workbook.
            Assert.Throws<UserException>(() => ExcelHelper.ExportFromGrid((DataTable)null));
            Assert.Throws<UserException>(() => ExcelHelper.ExportReportNumber(null));
            Assert.Throws<UserException>(() => ExcelHelper.ExportReportNumberDetail(null));
            Assert.Throws<UserException>(() => ExcelHelper.ExportReportExpenditure(new List<ReportExpenditureData>()));
            // The CSV import checks for its file before it opens the (Windows-only) Jet provider.
            Assert.Throws<ApplicationException>(() => ExcelHelper.LoadGPColumnsOledb(".data/run/temp/none.csv"));
            Assert.Throws<ApplicationException>(() => ExcelHelper.LoadGPsOledb(".data/run/temp/none.csv"));
        }

        /// <summary>An upload that hands over at most two bytes a read, as a network stream may.</summary>
        private class TrickleStream : MemoryStream
        {
            public TrickleStream(byte[] data) : base(data) { }
            /// <summary>
            /// Every read is capped at two bytes, so the savers tested below have to keep reading
            /// until the stream ends to store the full content.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count) { return base.Read(buffer, offset, Math.Min(count, 2)); }
        }

        [Fact]
        public void LetterGuideAndNurseFormFilesAreStoredAndRead()
        {
            byte[] letter1 = Encoding.ASCII.GetBytes(@"{\rtf1\ansi Dear [PATIENTNAME]\par}");
            byte[] letter2 = Encoding.ASCII.GetBytes(@"{\rtf1\ansi Second\par}");
            FileHelper.SaveLetter("1" + suffix, new TrickleStream(letter1));
            FileHelper.SaveLetter("2" + suffix, new MemoryStream(letter2));
            // letter1 went through the trickle stream, and it must come back byte for byte.
            Assert.Equal(letter1, FileHelper.GetLetter("1" + suffix));
            Assert.Equal(@"{\rtf1\ansi Second\par}", FileHelper.GetLetterAsText("2" + suffix));
            Assert.True(File.Exists(Path.Combine(ConfigurationHelper.AppSettingConfigurationFolderPath, "TemplateLetter", "1" + suffix + ".rtf")));
            // A missing letter returns null from both the byte read and the text read.
            Assert.Null(FileHelper.GetLetter("3" + suffix));
            Assert.Null(FileHelper.GetLetterAsText("3" + suffix));

            FileHelper.SaveUserGuide("1" + suffix, "pdf", new TrickleStream(new byte[] { 1, 2, 3 }));
            Assert.Equal(new byte[] { 1, 2, 3 }, FileHelper.GetUserGuide("1" + suffix, "pdf"));
            // The extension is part of the guide's key, so a guide saved as pdf is not found as
            // docx.
            Assert.Null(FileHelper.GetUserGuide("1" + suffix, "docx"));

            string patient = "P" + suffix;
            FileHelper.SaveNurseForm(patient, "1", new MemoryStream(new byte[] { 7 }), "pdf");
            FileHelper.SaveNurseForm(patient, "2", new TrickleStream(new byte[] { 8, 9, 10 }), "jpg");
            string folder = Path.Combine(ConfigurationHelper.AppSettingNurseFormRepositoryFolderPath, patient);
            // Nurse forms go into one folder per patient, and each file is named by its form id
            // plus the given extension.
            Assert.Equal(new[] { "1.pdf", "2.jpg" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal(new byte[] { 8, 9, 10 }, File.ReadAllBytes(Path.Combine(folder, "2.jpg")));

            // The temporary folder path is joined to the file name without a separator, so the
            // setting must already end with one.
            string upload = ConfigurationHelper.AppSettingTemporaryFolderLocation + "u" + suffix + ".csv";
            FileHelper.SaveTempFile(new TrickleStream(new byte[] { 4, 5, 6 }), "u" + suffix + ".csv");
            Assert.Equal(new byte[] { 4, 5, 6 }, File.ReadAllBytes(upload));
            // The file is deleted because other tests assert that the temporary folder is empty.
            File.Delete(upload);
        }

        [Fact]
        public void FileNamesOutsideTheirFolderAreRejected()
        {
            var stream = new MemoryStream(new byte[] { 1 });
            // Every helper refuses names or extensions that contain a path separator or "..", and
            // empty names as well.
            Assert.Throws<ArgumentException>(() => FileHelper.SaveLetter("../x", stream));
            Assert.Throws<ArgumentException>(() => FileHelper.GetLetter("a/b"));
            Assert.Throws<ArgumentException>(() => FileHelper.SaveUserGuide("1", "/pdf", stream));
            Assert.Throws<ArgumentException>(() => FileHelper.GetUserGuide("", ""));
            Assert.Throws<ArgumentException>(() => FileHelper.SaveNurseForm("..", "1", stream, "pdf"));
            Assert.Throws<ArgumentException>(() => FileHelper.SaveNurseForm("P1", "../1", stream, "pdf"));
            Assert.Throws<ArgumentException>(() => FileHelper.SaveTempFile(stream, "a/b.csv"));
        }

        private Patient NewPatient()
        {
            // Age is set directly next to DateOfBirth, and the letter prints each one as given.
            // The patient has one home address, one feed product with cases per month, and one
            // plastic product with a quantity and frequency.
            var patient = new Patient { FirstName = "Jane", LastName = "Doe" + suffix, DateOfBirth = new DateTime(1950, 3, 4), Age = 70 };
            patient.Addresses.Add("a1", new PatientAddress { AddressTypeDescription = "Home", AddressLine1 = "1 High St", AddressTown = "Leeds", AddressPostcode = "LS1 1AA" });
            patient.Products.Add("p1", new PatientProduct { ProductTypeId = ListManager.ProductTypeIdFeed, ProductDescription = "Feed 500ml", FeedCasesPerMonth = 8, PatientAddressTypeDescription = "Home" });
            patient.Products.Add("p2", new PatientProduct { ProductTypeId = ListManager.ProductTypeIdPlastic, ProductDescription = "Giving set", PlasticQuantity = 30, PlasticProductFrequencyTypeDescription = "Monthly", PatientAddressTypeDescription = "Home" });
            return patient;
        }

        [Fact]
        public void LetterIsCreatedFromItsRtfTemplate()
        {
            // Each bracketed placeholder is filled from the patient. The address, feed and plastic
            // placeholders expand into RTF table cells separated by \cell.
            string template = @"{\rtf1\ansi To [PATIENTNAME], born [PATIENTDATEOFBIRTH], aged [PATIENTAGE], GP [GPNAME].\par [ADDITIONALADDRESSFULL][FEED][PLASTICANCILLARY]}";
            FileHelper.SaveLetter("L" + suffix, new MemoryStream(Encoding.ASCII.GetBytes(template)));

            string letter = Encoding.UTF8.GetString(LookupManagement.CreateLetter("L" + suffix, NewPatient()));
            // The date of birth is printed as dd/MM/yyyy, so 4 March 1950 becomes 04/03/1950. No
            // GP is set, so the GP name comes out blank, leaving "GP  .".
            Assert.Contains("To Jane Doe" + suffix + ", born 04/03/1950, aged 70, GP  .", letter);
            Assert.Contains(@"Home \cell 1 High St, Leeds, LS1 1AA \cell", letter);
            Assert.Contains(@"Feed 500ml \cell 8 \cell Home", letter);
            Assert.Contains(@"Giving set \cell 30 \cell Monthly \cell Home", letter);
            // No "[" left in the letter means every placeholder was replaced.
            Assert.DoesNotContain("[", letter);
            Assert.Empty(Directory.GetFiles(ConfigurationHelper.AppSettingTemporaryFolderLocation));

            // A template name that was never saved raises FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => LookupManagement.CreateLetter("M" + suffix, NewPatient()));
        }

        [Fact]
        public void PatientsArePutGotAndRemovedInTheCache()
        {
            // The cache has to be initialised by the test context before any put or get.
            Assert.True(CacheHelper.IsAppFabricCacheInitialised);
            CacheHelper.CachePutPatient("1" + suffix, new Patient { FirstName = "Ann" });
            CacheHelper.CachePutPatient("2" + suffix, new Patient { FirstName = "Bob" });
            Assert.Equal("Ann", CacheHelper.CacheGetPatient("1" + suffix).FirstName);
            Assert.Equal("Bob", CacheHelper.CacheGetPatient("2" + suffix).FirstName);
            CacheHelper.CacheRemovePatient("1" + suffix);
            // A removed key and a key that was never set both read back as null.
            Assert.Null(CacheHelper.CacheGetPatient("1" + suffix));
            Assert.Null(CacheHelper.CacheGetPatient("3" + suffix));
        }

        [Fact]
        public void FeedCasesCoverThirtyDays()
        {
            // Going by the case counts below, the two numbers after the type are units per case
            // and volume per unit: 12 bottles of 500, or 6 packs of 1000.
            string bottle = TestHost.NewProduct("Bottle " + suffix, ListManager.ProductTypeIdFeed, 12, 500);
            string pack = TestHost.NewProduct("Pack " + suffix, ListManager.ProductTypeIdFeed, 6, 1000);
            // The product list is cached, so it is refreshed before GetFeedCase can see the two
            // new products. The daily amount is rounded up to whole units before the 30 days: 1200
            // is 2.4 bottles, so 3 bottles are used, and the cases are then rounded up.
            ListManager.RefreshProductList();

            Assert.Equal(8, ListManager.GetFeedCase(bottle, 1200)); // 1500 a day: 90 bottles, 7.5 cases
            Assert.Equal(3, ListManager.GetFeedCase(bottle, 300));  // one bottle a day: 30 bottles, 2.5 cases
            Assert.Equal(5, ListManager.GetFeedCase(pack, 1000));   // 30 packs, 5 cases
            // A zero daily amount and an unknown product id both give 0 cases.
            Assert.Equal(0, ListManager.GetFeedCase(pack, 0));
            Assert.Equal(0, ListManager.GetFeedCase(Guid.NewGuid().ToString(), 1000));
        }
    }
}
