/*
 * Reads a CSV file through OLE DB, either as its column names or as a DataTable, and turns tabular
 * data into downloadable bytes: a comma-separated text file or an .xlsx workbook. Each export
 * writes to a file in the configured temporary folder whose name is a new GUID, then reads that
 * file back as a byte array and deletes it in a finally block. The .xlsx exports open a new
 * package on a shared template and fill its "Report" worksheet with a styled header row in row 1
 * and data rows below it. Unexpected errors go to ExceptionHandler.ProcessException and are
 * rethrown; UserException carries messages meant for the user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;
using System.Web;
using OfficeOpenXml;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    /// <summary>
    /// All members are static and keep no state between calls; the only shared inputs are the
    /// folder paths read from ConfigurationHelper on each call.
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// Returns the header names of a CSV file in their column order, and throws UserException
        /// if two of them are identical.
        /// </summary>
        public static List<string> LoadGPColumnsOledb(string filePath)
        {
            var columns = new List<string>();

            // This check runs before the try block, so a missing file raises ApplicationException
            // without passing through ExceptionHandler.
            if (!File.Exists(filePath))
            {
                throw new ApplicationException("The items file does not exist: " + filePath);
            }

            // The connection string is built from the temporary folder setting, not from the
            // folder of filePath. The query then reads the file with filePath's name from that
            // temporary folder.
            try
            {
                using (
                    var conn =
                        new OleDbConnection(string.Format(ConfigurationHelper.CsvConnectionString,
                                                          ConfigurationHelper.AppSettingTemporaryFolderLocation))
                    )
                {
                    // Only the file name is used as the table name. Each "]" is doubled before the
                    // name is wrapped in brackets.
                    string sql = "SELECT * FROM [" + Path.GetFileName(filePath).Replace("]", "]]") + "]";

                    var table = new DataTable();
                    OleDbDataAdapter da = new OleDbDataAdapter(sql, conn);
                    // Fill opens the connection itself and closes it again. The column names come
                    // from the filled table's schema.
                    da.Fill(table);

                    foreach (var column in table.Columns)
                    {
                        // List.Contains compares the exact, case-sensitive text, so "Code" and
                        // "code" both pass. The first repeated name stops the load and is named in
                        // the message.
                        if (columns.Contains(((DataColumn)column).ColumnName))
                        {
                            throw new UserException("Duplicate columns: " + ((DataColumn)column).ColumnName);
                        }

                        columns.Add(((DataColumn)column).ColumnName);
                    }

                }
            }
            catch (UserException ex)
            {
                // UserException is caught separately so that it is rethrown without going to
                // ExceptionHandler, unlike every other exception below.
                throw;
            }
            catch (Exception ex)
            {
                // The exception is logged or handled first. The bare throw then rethrows it with
                // its original stack trace.
                ExceptionHandler.ProcessException(ex);
                throw;
            }

            return columns;
        }

        /// <summary>
        /// Same file and query handling as LoadGPColumnsOledb, but it returns every row and column
        /// without the duplicate-name check.
        /// </summary>
        public static DataTable LoadGPsOledb(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new ApplicationException("The items file does not exist: " + filePath);
            }

            try
            {
                using (
                    var conn =
                        new OleDbConnection(string.Format(ConfigurationHelper.CsvConnectionString,
                                                          ConfigurationHelper.AppSettingTemporaryFolderLocation))
                    )
                {
                    string sql = "SELECT * FROM [" + Path.GetFileName(filePath).Replace("]", "]]") + "]";

                    DataTable table = new DataTable();
                    OleDbDataAdapter da = new OleDbDataAdapter(sql, conn);
                    da.Fill(table);

                    // Returning from inside the using block disposes the connection. The table has
                    // already been filled, so it stays usable by the caller.
                    return table;
                }
            }
            catch (UserException ex)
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
        /// Writes dt to CSV text, with one header line and one line per row, and returns that
        /// file's bytes. Values are written as they are, with commas between fields and no
        /// separator after the last one.
        /// </summary>
        public static byte[] ExportCSVFileFromDataTable(DataTable dt)
        {
            // Unlike the .xlsx exports, this path puts "/" between the folder setting and the GUID
            // name.
            string fileName = ConfigurationHelper.AppSettingTemporaryFolderLocation + "/" + Guid.NewGuid().ToString() + ".csv";

            try
            {
                StreamWriter sw = new StreamWriter(fileName, false);

                int columnCount = dt.Columns.Count;

                for (int i = 0; i < columnCount; i++)
                {
                    // The header line is written from the column objects themselves, in column
                    // index order.
                    sw.Write(dt.Columns[i]);

                    if (i < columnCount - 1)
                    {
                        sw.Write(",");
                    }
                }

                sw.Write(sw.NewLine);

                foreach (DataRow dr in dt.Rows)
                {
                    for (int i = 0; i < columnCount; i++)
                    {
                        // DBNull cells write nothing, but the separator still follows. For
                        // example, a row (1, DBNull, "x") in a three-column table becomes "1,,x".
                        if (!Convert.IsDBNull(dr[i]))
                        {
                            sw.Write(dr[i].ToString());
                        }
                        if (i < columnCount - 1)
                        {
                            sw.Write(",");
                        }
                    }

                    sw.Write(sw.NewLine);
                }
                // Closing flushes the writer's buffer to disk. The file must be complete before
                // ReadAllBytes reads it.
                sw.Close();

                // The return value is read before the finally block runs, so the bytes are
                // captured before the file is deleted.
                return File.ReadAllBytes(fileName);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The temporary file is removed whether the write succeeded or failed.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
        }

        // Report Expenditure
        public static byte[] ExportReportExpenditure(List<ReportExpenditureData> reportData)
        {
            // Stays null unless a workbook file was written, and is the only value returned.
            byte[] file = null;

            // Both input checks run before the try block, so their UserExceptions reach the caller
            // without passing through ExceptionHandler.
            if (!Directory.Exists(ConfigurationHelper.AppSettingTemporaryFolderLocation))
            {
                throw new UserException("The temporary folder location specified does not exist: " + ConfigurationHelper.AppSettingTemporaryFolderLocation);
            }

            // Unlike the DataTable exports, an empty list is rejected as well as a null one.
            if (reportData == null || reportData.Count == 0)
            {
                throw new UserException("The export data is empty");
            }

            // The GUID name is appended straight onto the folder setting. That setting must
            // therefore end with a path separator for the workbook to be created inside the
            // folder.
            string fileName = ConfigurationHelper.AppSettingTemporaryFolderLocation + Guid.NewGuid().ToString() + ".xlsx";
            string templateFileName = ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateExcel/GenericTemplate2007.xlsx";

            try
            {
                // The package is built from the template, and Save writes it to fileName. The
                // template file itself is not changed.
                using (ExcelPackage pck = new ExcelPackage(new FileInfo(fileName), new FileInfo(templateFileName)))
                {
                    // If the template has no worksheet named "Report", nothing is written. The
                    // package is still saved, so the caller gets the template workbook with no
                    // report rows.
                    ExcelWorksheet sheet = pck.Workbook.Worksheets["Report"];

                    int row = 1;

                    if (sheet != null)
                    {
                        // Load the Headers
                        sheet.Cell(row, 1).Style = "HeaderStyle";
                        sheet.Cell(row, 1).Value = "Name";
                        sheet.Cell(row, 2).Style = "HeaderStyle";
                        sheet.Cell(row, 2).Value = "NHS/CHI";
                        sheet.Cell(row, 3).Style = "HeaderStyle";
                        sheet.Cell(row, 3).Value = "Postcode";
                        sheet.Cell(row, 4).Style = "HeaderStyle";
                        sheet.Cell(row, 4).Value = "HCP";
                        sheet.Cell(row, 5).Style = "HeaderStyle";
                        sheet.Cell(row, 5).Value = "Product Type";
                        sheet.Cell(row, 6).Style = "HeaderStyle";
                        sheet.Cell(row, 6).Value = "Product Code";
                        sheet.Cell(row, 7).Style = "HeaderStyle";
                        sheet.Cell(row, 7).Value = "Product Description";
                        sheet.Cell(row, 8).Style = "HeaderStyle";
                        sheet.Cell(row, 8).Value = "Quantity";
                        sheet.Cell(row, 9).Style = "HeaderStyle";
                        sheet.Cell(row, 9).Value = "Price";
                        sheet.Cell(row, 10).Style = "HeaderStyle";
                        sheet.Cell(row, 10).Value = "Value";
                        sheet.Cell(row, 11).Style = "HeaderStyle";
                        sheet.Cell(row, 11).Value = "Dispatch Date";
                        sheet.Cell(row, 12).Style = "HeaderStyle";
                        sheet.Cell(row, 12).Value = "Subject to VAT";
                        sheet.Cell(row, 13).Style = "HeaderStyle";
                        sheet.Cell(row, 13).Value = "GP Practice";
                        sheet.Cell(row, 14).Style = "HeaderStyle";
                        sheet.Cell(row, 14).Value = "GP Postcode";
                        sheet.Cell(row, 15).Style = "HeaderStyle";
                        sheet.Cell(row, 15).Value = "Plastic Sold To";
                        sheet.Cell(row, 16).Style = "HeaderStyle";
                        sheet.Cell(row, 16).Value = "Ancillary Sold To";
                        sheet.Cell(row, 17).Style = "HeaderStyle";
                        sheet.Cell(row, 17).Value = "Feed Sold To";

                        // The layout is one header row, an "Adults" label row, the "A" records,
                        // one blank row, a "Paediatrics" label row, then the "P" records. For
                        // example, with two adults and one paediatric record: headers in row 1,
                        // the label in row 2, adults in rows 3–4, row 5 blank, the label in row 6
                        // and the record in row 7.
                        row++;

                        // Load the ADULTS report
                        sheet.Cell(row, 1).Value = "Adults";

                        row++;

                        // Only records whose AdultPaediatric is exactly "A" are listed here.
                        // Records with any value other than "A" or "P" appear in neither section.
                        foreach (ReportExpenditureData data in reportData.Where(p => p.AdultPaediatric == "A"))
                        {
                            // The seventeen cells follow the header columns in order, and each
                            // value is passed as a string through UtilityHelper.HtmlEncodeOutput.
                            // The ToString calls mean a null reference-typed property raises
                            // NullReferenceException, which the catch below handles and rethrows.
                            sheet.Cell(row, 1).Value = UtilityHelper.HtmlEncodeOutput(data.Name.ToString());
                            sheet.Cell(row, 2).Value = UtilityHelper.HtmlEncodeOutput(data.PatientHospitalNumberFormatted.ToString());
                            sheet.Cell(row, 3).Value = UtilityHelper.HtmlEncodeOutput(data.AddressPostcode.ToString());
                            sheet.Cell(row, 4).Value = UtilityHelper.HtmlEncodeOutput(data.DischargeReceivingHcpName.ToString());
                            sheet.Cell(row, 5).Value = UtilityHelper.HtmlEncodeOutput(data.ProductTypeDescription.ToString());
                            sheet.Cell(row, 6).Value = UtilityHelper.HtmlEncodeOutput(data.ListNumber.ToString());
                            sheet.Cell(row, 7).Value = UtilityHelper.HtmlEncodeOutput(data.ProductDescription.ToString());
                            sheet.Cell(row, 8).Value = UtilityHelper.HtmlEncodeOutput(data.Quantity.ToString());
                            sheet.Cell(row, 9).Value = UtilityHelper.HtmlEncodeOutput(data.CostPerProduct.ToString());
                            sheet.Cell(row, 10).Value = UtilityHelper.HtmlEncodeOutput(data.CostPerLine.ToString());
                            sheet.Cell(row, 11).Value = UtilityHelper.HtmlEncodeOutput(data.DispatchDate);
                            sheet.Cell(row, 12).Value = UtilityHelper.HtmlEncodeOutput(data.DischargeIsVatExemptionText);
                            sheet.Cell(row, 13).Value = UtilityHelper.HtmlEncodeOutput(data.GPPractice);
                            sheet.Cell(row, 14).Value = UtilityHelper.HtmlEncodeOutput(data.GPAddressPostcode);
                            sheet.Cell(row, 15).Value = UtilityHelper.HtmlEncodeOutput(data.DischargePlasticsSoldToOrganisationName);
                            sheet.Cell(row, 16).Value = UtilityHelper.HtmlEncodeOutput(data.DischargeAncillarySoldToOrganisationName);
                            sheet.Cell(row, 17).Value = UtilityHelper.HtmlEncodeOutput(data.DischargeFeedSoldToOrganisationName);

                            row++;
                        }

                        // This increment leaves one empty row between the adult rows and the
                        // "Paediatrics" label.
                        row++;

                        // Load the PEADS report
                        sheet.Cell(row, 1).Value = "Paediatrics";

                        row++;

                        // Same seventeen-column mapping as the adult loop, applied to records
                        // whose AdultPaediatric is exactly "P".
                        foreach (ReportExpenditureData data in reportData.Where(p => p.AdultPaediatric == "P"))
                        {
                            sheet.Cell(row, 1).Value = UtilityHelper.HtmlEncodeOutput(data.Name.ToString());
                            sheet.Cell(row, 2).Value = UtilityHelper.HtmlEncodeOutput(data.PatientHospitalNumberFormatted.ToString());
                            sheet.Cell(row, 3).Value = UtilityHelper.HtmlEncodeOutput(data.AddressPostcode.ToString());
                            sheet.Cell(row, 4).Value = UtilityHelper.HtmlEncodeOutput(data.DischargeReceivingHcpName.ToString());
                            sheet.Cell(row, 5).Value = UtilityHelper.HtmlEncodeOutput(data.ProductTypeDescription.ToString());
                            sheet.Cell(row, 6).Value = UtilityHelper.HtmlEncodeOutput(data.ListNumber.ToString());
                            sheet.Cell(row, 7).Value = UtilityHelper.HtmlEncodeOutput(data.ProductDescription.ToString());
                            sheet.Cell(row, 8).Value = UtilityHelper.HtmlEncodeOutput(data.Quantity.ToString());
                            sheet.Cell(row, 9).Value = UtilityHelper.HtmlEncodeOutput(data.CostPerProduct.ToString());
                            sheet.Cell(row, 10).Value = UtilityHelper.HtmlEncodeOutput(data.CostPerLine.ToString());
                            sheet.Cell(row, 11).Value = UtilityHelper.HtmlEncodeOutput(data.DispatchDate);
                            sheet.Cell(row, 12).Value = UtilityHelper.HtmlEncodeOutput(data.DischargeIsVatExemptionText);
                            sheet.Cell(row, 13).Value = UtilityHelper.HtmlEncodeOutput(data.GPPractice);
                            sheet.Cell(row, 14).Value = UtilityHelper.HtmlEncodeOutput(data.GPAddressPostcode);
                            sheet.Cell(row, 15).Value = UtilityHelper.HtmlEncodeOutput(data.DischargePlasticsSoldToOrganisationName);
                            sheet.Cell(row, 16).Value = UtilityHelper.HtmlEncodeOutput(data.DischargeAncillarySoldToOrganisationName);
                            sheet.Cell(row, 17).Value = UtilityHelper.HtmlEncodeOutput(data.DischargeFeedSoldToOrganisationName);

                            row++;
                        }
                    }

                    // Save must run before the using block ends. The finally block only finds a
                    // file to read once it has been written to fileName.
                    pck.Save();
                }
            }
            catch (Exception ex)
            {
                // By this point, any failure in building or saving the workbook is handled and
                // rethrown. Bytes that the finally block may read from a partial file are then not
                // returned.
                ExceptionHandler.ProcessException(ex);
                throw;
            }
            finally
            {
                // The file is read and then deleted. The bytes reach the caller only when no
                // exception is propagating.
                if (File.Exists(fileName))
                {
                    file = File.ReadAllBytes(fileName);
                    File.Delete(fileName);
                }
            }

            return file;
        }

        /// <summary>
        /// Exports a DataTable column by column. Every column named exactly "Ref" (case-sensitive)
        /// is dropped from both the header and the rows.
        /// </summary>
        public static byte[] ExportReportNumber(DataTable table)
        {
            byte[] file = null;

            if (!Directory.Exists(ConfigurationHelper.AppSettingTemporaryFolderLocation))
            {
                throw new UserException("The temporary folder location specified does not exist: " + ConfigurationHelper.AppSettingTemporaryFolderLocation);
            }

            // Only null is rejected. A table with no rows still yields a workbook holding just the
            // header row.
            if (table == null)
            {
                throw new UserException("The export data is empty");
            }

            string fileName = ConfigurationHelper.AppSettingTemporaryFolderLocation + Guid.NewGuid().ToString() + ".xlsx";
            string templateFileName = ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateExcel/GenericTemplate2007.xlsx";

            try
            {
                using (ExcelPackage pck = new ExcelPackage(new FileInfo(fileName), new FileInfo(templateFileName)))
                {
                    ExcelWorksheet sheet = pck.Workbook.Worksheets["Report"];

                    int col = 1;
                    int row = 1;

                    if (sheet != null)
                    {
                        foreach (DataColumn column in table.Columns)
                        {
                            // col advances only for written columns, so the sheet has no gap where
                            // "Ref" was. For example, columns Ref, Name, Count end up in columns A
                            // and B.
                            if (column.ColumnName != "Ref")
                            {
                                sheet.Cell(row, col).Style = "HeaderStyle";
                                sheet.Cell(row, col).Value = column.ColumnName;
                                col++;
                            }
                        }

                        row++;

                        foreach (DataRow dr in table.Rows)
                        {
                            // col is reset for each data row, so cells line up under the headers
                            // written with the same skipping rule.
                            col = 1;

                            foreach (DataColumn column in table.Columns)
                            {
                                if (column.ColumnName != "Ref")
                                {
                                    // "&nbsp;" is stripped first because grid-derived data uses it
                                    // for empty cells. An empty cell then exports as blank rather
                                    // than as the entity text.
                                    sheet.Cell(row, col).Value = UtilityHelper.HtmlEncodeOutput(dr[column].ToString().Replace("&nbsp;", ""));
                                    col++;
                                }
                            }

                            row++;
                        }
                    }

                    pck.Save();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
            finally
            {
                if (File.Exists(fileName))
                {
                    file = File.ReadAllBytes(fileName);
                    File.Delete(fileName);
                }
            }

            return file;
        }

        /// <summary>
        /// Writes one row per patient under five fixed headers. The cell columns 1–5 are hard-coded
        /// to match the header order.
        /// </summary>
        public static byte[] ExportReportNumberDetail(List<Patient> patients)
        {
            byte[] file = null;

            if (!Directory.Exists(ConfigurationHelper.AppSettingTemporaryFolderLocation))
            {
                throw new UserException("The temporary folder location specified does not exist: " + ConfigurationHelper.AppSettingTemporaryFolderLocation);
            }

            // A null list is rejected, but an empty list still produces a workbook with just the
            // header row.
            if (patients == null)
            {
                throw new UserException("The report data is empty");
            }

            string fileName = ConfigurationHelper.AppSettingTemporaryFolderLocation + Guid.NewGuid().ToString() + ".xlsx";
            string templateFileName = ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateExcel/GenericTemplate2007.xlsx";

            try
            {
                using (ExcelPackage pck = new ExcelPackage(new FileInfo(fileName), new FileInfo(templateFileName)))
                {
                    ExcelWorksheet sheet = pck.Workbook.Worksheets["Report"];

                    int col = 1;
                    int row = 1;

                    if (sheet != null)
                    {
                        // col is advanced after each header. The data loop below uses the literal
                        // column numbers 1–5 instead.
                        sheet.Cell(row, col).Style = "HeaderStyle";
                        sheet.Cell(row, col).Value = "Name";
                        col++;

                        sheet.Cell(row, col).Style = "HeaderStyle";
                        sheet.Cell(row, col).Value = "P/A";
                        col++;

                        sheet.Cell(row, col).Style = "HeaderStyle";
                        sheet.Cell(row, col).Value = "NHS/CHI";
                        col++;

                        sheet.Cell(row, col).Style = "HeaderStyle";
                        sheet.Cell(row, col).Value = "Registered Date";
                        col++;

                        sheet.Cell(row, col).Style = "HeaderStyle";
                        sheet.Cell(row, col).Value = "Inactive Date";
                        col++;

                        row++;

                        foreach (Patient dr in patients)
                        {
                            // Replace is called directly on each property, so a null Name,
                            // AdultPaediatric, number or date text raises NullReferenceException.
                            // That exception then passes through the catch below.
                            sheet.Cell(row, 1).Value = UtilityHelper.HtmlEncodeOutput(dr.Name.Replace("&nbsp;", ""));
                            sheet.Cell(row, 2).Value = UtilityHelper.HtmlEncodeOutput(dr.AdultPaediatric.Replace("&nbsp;", ""));
                            // The space is appended after encoding, so the stored cell value ends
                            // with a space.
                            sheet.Cell(row, 3).Value = UtilityHelper.HtmlEncodeOutput(dr.PatientHospitalNumberFormatted.Replace("&nbsp;", "")) + " ";
                            sheet.Cell(row, 4).Value = UtilityHelper.HtmlEncodeOutput(dr.DischargeRegistrationDateText.Replace("&nbsp;", ""));
                            sheet.Cell(row, 5).Value = UtilityHelper.HtmlEncodeOutput(dr.DateInactiveText.Replace("&nbsp;", ""));

                            row++;
                        }
                    }

                    pck.Save();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
            finally
            {
                if (File.Exists(fileName))
                {
                    file = File.ReadAllBytes(fileName);
                    File.Delete(fileName);
                }
            }

            return file;
        }

        /// <summary>
        /// Generic DataTable export: every column is written with its name as the header, and no
        /// column is skipped.
        /// </summary>
        public static byte[] ExportFromGrid(DataTable table)
        {
            byte[] file = null;

            if (!Directory.Exists(ConfigurationHelper.AppSettingTemporaryFolderLocation))
            {
                throw new UserException("The temporary folder location specified does not exist: " + ConfigurationHelper.AppSettingTemporaryFolderLocation);
            }

            // Only null is rejected. Zero rows give a header-only sheet, and zero columns give an
            // empty sheet.
            if (table == null)
            {
                throw new UserException("The report data is empty");
            }

            string fileName = ConfigurationHelper.AppSettingTemporaryFolderLocation + Guid.NewGuid().ToString() + ".xlsx";
            string templateFileName = ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateExcel/GenericTemplate2007.xlsx";

            try
            {
                using (ExcelPackage pck = new ExcelPackage(new FileInfo(fileName), new FileInfo(templateFileName)))
                {
                    ExcelWorksheet sheet = pck.Workbook.Worksheets["Report"];

                    int col = 1;
                    int row = 1;

                    if (sheet != null)
                    {

                        // Load the Headers
                        foreach (DataColumn column in table.Columns)
                        {
                            // Headers take the DataColumn names in column order, starting at
                            // column A of row 1.
                            sheet.Cell(row, col).Style = "HeaderStyle";
                            sheet.Cell(row, col).Value = column.ColumnName;
                            col++;
                        }

                        row++;

                        foreach (DataRow data in table.Rows)
                        {
                            // Resetting col per row keeps each value under the header of the same
                            // DataColumn.
                            col = 1;
                            foreach (DataColumn column in table.Columns)
                            {
                                // Every value is converted with ToString, so DBNull becomes an
                                // empty string. "&nbsp;" is then stripped before encoding.
                                sheet.Cell(row, col).Value = UtilityHelper.HtmlEncodeOutput(data[column].ToString().Replace("&nbsp;", ""));
                                col++;
                            }

                            row++;
                        }
                    }

                    pck.Save();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
            finally
            {
                if (File.Exists(fileName))
                {
                    file = File.ReadAllBytes(fileName);
                    File.Delete(fileName);
                }
            }

            return file;
        }

        /// <summary>
        /// Exports what a rendered GridView shows, reading header text from its fields and cell
        /// text from its data rows.
        /// </summary>
        public static byte[] ExportFromGrid(GridView grdReport, string reportTitle)
        {
            byte[] file = null;

            if (!Directory.Exists(ConfigurationHelper.AppSettingTemporaryFolderLocation))
            {
                throw new UserException("The temporary folder location specified does not exist: " + ConfigurationHelper.AppSettingTemporaryFolderLocation);
            }

            if (grdReport == null)
            {
                throw new UserException("The report data is empty");
            }

            string fileName = ConfigurationHelper.AppSettingTemporaryFolderLocation + Guid.NewGuid().ToString() + ".xlsx";
            string templateFileName = ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateExcel/GenericTemplate2007.xlsx";

            try
            {
                using (ExcelPackage pck = new ExcelPackage(new FileInfo(fileName), new FileInfo(templateFileName)))
                {
                    ExcelWorksheet sheet = pck.Workbook.Worksheets["Report"];

                    int col = 1;
                    int row = 1;

                    if (sheet != null)
                    {

                        // The header loop below restyles row 1 as HeaderStyle from column A
                        // onward. "Normal" therefore stays only on those of A1–D1 that lie beyond
                        // the grid's header count, for example on C1 and D1 for a two-column grid.
                        sheet.Cell(1, 1).Style = "Normal";
                        sheet.Cell(1, 2).Style = "Normal";
                        sheet.Cell(1, 3).Style = "Normal";
                        sheet.Cell(1, 4).Style = "Normal";

                        // Load the Headers
                        foreach (DataControlFieldHeaderCell column in grdReport.HeaderRow.Cells)
                        {
                            sheet.Cell(row, col).Style = "HeaderStyle";
                            // The header comes from the field's HeaderText, not from the rendered
                            // cell text. The foreach cast requires every header cell to be a
                            // DataControlFieldHeaderCell.
                            sheet.Cell(row, col).Value = column.ContainingField.HeaderText;
                            col++;
                        }

                        row++;

                        // GridView.Rows holds only data rows, so the header row is not written
                        // twice.
                        foreach (TableRow row2 in grdReport.Rows)
                        {
                            col = 1;
                            foreach (TableCell column in row2.Cells)
                            {
                                // Unlike the other exports, this one decodes instead of encoding.
                                // Cell text from a grid is HTML-encoded markup, and "&nbsp;" is
                                // removed first so empty cells export as blank.
                                sheet.Cell(row, col).Value = UtilityHelper.HtmlDecodeOutput(column.Text.Replace("&nbsp;", ""));
                                col++;
                            }

                            row++;
                        }
                    }

                    pck.Save();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
            finally
            {
                // The same cleanup as the other exports: the finished file is read into memory and
                // removed from the temporary folder.
                if (File.Exists(fileName))
                {
                    file = File.ReadAllBytes(fileName);
                    File.Delete(fileName);
                }
            }

            // Null here means no file existed at fileName when the finally block ran.
            return file;
        }
    }
}
