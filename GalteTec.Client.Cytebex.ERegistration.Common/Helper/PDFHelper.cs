/*
 * Fills an AcroForm PDF template with values from a data object and writes a flattened copy. Each
 * of the three public methods first builds (field name, value) pairs, either from
 * FormPDFControlsAttribute tags or by joining a T.GetPDFFormEntries mapping with the data's
 * property names. It then opens the template, skips pairs whose field the template lacks or whose
 * value is null, and hands the rest to FillPDFBasedOnControlType. That helper writes text,
 * checkbox and radio values as strings and replaces pushbuttons with read-only image buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using iTextSharp.text.pdf;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    public class PDFHelper
    {
        public static void FillPDFFormsTest<Tdata>(Tdata formDataType, string pdfTemplateFilePath, string filledPdfFilePath)
        {
            // Properties come from the runtime type rather than Tdata, so a derived object's extra
            // properties are included.
            PropertyInfo[] formData = formDataType.GetType().GetProperties();
            Dictionary<string, object> kvPairs = new Dictionary<string, object>();

            foreach (var item in formData)
            {
                var attribute = item.GetCustomAttributes(false).OfType<FormPDFControlsAttribute>().FirstOrDefault();

                if (attribute != null)
                {
                    foreach (var controlItem in attribute.ControlNames)
                    {
                        // Adds one pair per control name, holding the property's value even when
                        // it is null; Dictionary.Add throws ArgumentException if two properties
                        // name the same control.
                        kvPairs.Add(controlItem, item.GetValue(formDataType, null));
                    }
                }
            }

            // The template file must exist; the output path is created or overwritten.
            using (FileStream pdfTemplateStream = new FileStream(pdfTemplateFilePath, FileMode.Open))
            {
                using (FileStream filledPDFStream = new FileStream(filledPdfFilePath, FileMode.Create))
                {

                    PdfReader pdfTemplateReader = new PdfReader(pdfTemplateStream);
                    PdfStamper pdfStamper = new PdfStamper(pdfTemplateReader, filledPDFStream);

                    pdfStamper.FormFlattening = false;

                    var form = pdfStamper.AcroFields;

                    var fieldKeys = form.Fields.Keys.ToList();

                    StringBuilder fieldKeysStr = new StringBuilder();

                    foreach (var fieldKeyStr in fieldKeys)
                    {
                        fieldKeysStr.Append(fieldKeyStr + Environment.NewLine);
                    }

                    foreach (var fieldItem in kvPairs)
                    {
                        if (fieldKeys.Contains(fieldItem.Key))
                        {
                            // The second clause alone decides, so any non-null value passes,
                            // including an empty string, which is then written to the field.
                            if ((fieldItem.Value is string && !String.IsNullOrEmpty((string)fieldItem.Value)) ||
                                fieldItem.Value != null)
                            {
                                FillPDFBasedOnControlType(fieldItem, form, pdfStamper);
                            }
                        }
                    }

                    // The stamper reads the flattening flag when it closes; true turns the filled
                    // fields into plain page content. Close writes the output, so it must run
                    // before the inner using disposes filledPDFStream.
                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();

                    pdfTemplateReader.Close();
                }
            }
        }

        public static void FillPDFForms<T>(GalteTec.Client.Cytebex.ERegistration.Common.Entity.Form1Data formDataType, string pdfTemplateFilePath, string filledPdfFilePath)
        {
            // T needs a public parameterless constructor and a public instance GetPDFFormEntries.
            // Type.GetType with a bare full name resolves T only if it lives in this assembly or
            // mscorlib; otherwise it returns null and GetMethod throws.
            var dataTypeObj = Activator.CreateInstance<T>();
            var mthd = Type.GetType(typeof(T).FullName).GetMethod("GetPDFFormEntries");
            var pdfFormControlEntries = (List<KeyValuePair<string, string>>)mthd.Invoke(dataTypeObj, null);
            PropertyInfo[] formDataProperties = formDataType.GetType().GetProperties();

            // Inner join of entry keys with property names, yielding (field name, property value)
            // pairs. For example, the entry ("PatientName", "txtName") with a PatientName of "X"
            // gives ("txtName", "X"). Entries without a property and properties without an entry
            // are dropped.
            var formData = pdfFormControlEntries.Join(formDataProperties, kvPairItem => kvPairItem.Key, propertyItem => propertyItem.Name, (kvPairItem, propertyItem) => new KeyValuePair<string, object>(kvPairItem.Value, propertyItem.GetValue(formDataType, null))).ToList();

            using (FileStream pdfTemplateStream = new FileStream(pdfTemplateFilePath, FileMode.Open))
            {
                using (FileStream filledPDFStream = new FileStream(filledPdfFilePath, FileMode.Create))
                {
                    PdfReader pdfTemplateReader = new PdfReader(pdfTemplateStream);
                    PdfStamper pdfStamper = new PdfStamper(pdfTemplateReader, filledPDFStream);

                    pdfStamper.FormFlattening = false;

                    var form = pdfStamper.AcroFields;

                    var fieldKeys = form.Fields.Keys.ToList();

                    foreach (var fieldItem in formData)
                    {
                        if (fieldKeys.Contains(fieldItem.Key))
                        {
                            if ((fieldItem.Value is string && !String.IsNullOrEmpty((string)fieldItem.Value)) ||
                                fieldItem.Value != null)
                            {
                                FillPDFBasedOnControlType(fieldItem, form, pdfStamper);
                            }
                        }
                    }

                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();

                    pdfTemplateReader.Close();
                }
            }
        }

        public static void FillPDFFormAData<T>(GalteTec.Client.Cytebex.ERegistration.Common.Entity.FormAData formDataType, string pdfTemplateFilePath, string filledPdfFilePath)
        {
            var dataTypeObj = Activator.CreateInstance<T>();
            var mthd = Type.GetType(typeof(T).FullName).GetMethod("GetPDFFormEntries");
            var pdfFormControlEntries = (List<KeyValuePair<string, string>>)mthd.Invoke(dataTypeObj, null);
            PropertyInfo[] formDataProperties = formDataType.GetType().GetProperties();

            var formData = pdfFormControlEntries.Join(formDataProperties, kvPairItem => kvPairItem.Key, propertyItem => propertyItem.Name, (kvPairItem, propertyItem) => new KeyValuePair<string, object>(kvPairItem.Value, propertyItem.GetValue(formDataType, null))).ToList();
            // List items map to fields numbered from 1, so HCPName[0] fills txtHCP1 and HCPName[1]
            // fills txtHCP2. A null list throws, and numbers beyond the template's fields are
            // skipped later by the Contains check.
            int i = 1;
            foreach (string val in formDataType.HCPName)
            {
                formData.Add(new KeyValuePair<string, object>("txtHCP" + i.ToString(), val));
                i++;
            }
            i = 1;
            // Titles are numbered the same way, into txtTitle1, txtTitle2 and so on.
            foreach (string val in formDataType.HCPTitle)
            {
                formData.Add(new KeyValuePair<string, object>("txtTitle" + i.ToString(), val));
                i++;
            }
            formData.Add(new KeyValuePair<string, object>("btnSignature", formDataType.Signature));
            // Attendees must parse as an integer or Int32.Parse throws; "31" adds the second
            // signature, while "30" does not.
            if (Int32.Parse(formDataType.Attendees) > 30)
            {
                formData.Add(new KeyValuePair<string, object>("btnSignature1", formDataType.Signature1));
            }

            using (FileStream pdfTemplateStream = new FileStream(pdfTemplateFilePath, FileMode.Open))
            {
                using (FileStream filledPDFStream = new FileStream(filledPdfFilePath, FileMode.Create))
                {
                    PdfReader pdfTemplateReader = new PdfReader(pdfTemplateStream);
                    PdfStamper pdfStamper = new PdfStamper(pdfTemplateReader, filledPDFStream);

                    pdfStamper.FormFlattening = false;

                    var form = pdfStamper.AcroFields;

                    var fieldKeys = form.Fields.Keys.ToList();

                    foreach (var fieldItem in formData)
                    {
                        if (fieldKeys.Contains(fieldItem.Key))
                        {
                            if ((fieldItem.Value is string && !String.IsNullOrEmpty((string)fieldItem.Value)) ||
                                fieldItem.Value != null)
                            {
                                FillPDFBasedOnControlType(fieldItem, form, pdfStamper);
                            }
                        }
                    }

                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();

                    pdfTemplateReader.Close();
                }
            }
        }

        /// <summary>
        /// Picks how to write the value from the field type the template declares; list, combo,
        /// signature and other types fall to default and are left untouched.
        /// </summary>
        private static void FillPDFBasedOnControlType(KeyValuePair<string, object> fieldItem, AcroFields form, PdfStamper stamper)
        {
            var fieldItem1 = form.GetFieldItem(fieldItem.Key);
            switch (form.GetFieldType(fieldItem.Key))
            {
                case AcroFields.FIELD_TYPE_PUSHBUTTON:
                    // Only the first widget's five numbers are used, so a field with several
                    // widgets is replaced at its first position only.
                    float[] fp = form.GetFieldPositions(fieldItem.Key); // {page, llx, lly, urx, ury} per widget

                    // A new button covers the old rectangle, and the icon is stretched to fill it
                    // because scaling is always on and proportion is off. The value must be a
                    // byte[] holding an image iText can read; otherwise the cast or GetInstance
                    // throws.
                    var pb = new PushbuttonField(stamper.Writer, new iTextSharp.text.Rectangle(fp[1], fp[2], fp[3], fp[4]), "btn1Replaced");
                    pb.Layout = PushbuttonField.LAYOUT_ICON_ONLY;
                    pb.Image = iTextSharp.text.Image.GetInstance((byte[])fieldItem.Value);
                    pb.ScaleIcon = PushbuttonField.SCALE_ICON_ALWAYS;
                    pb.ProportionalIcon = false;

                    pb.Options = BaseField.READ_ONLY;

                    // The original field is removed before the new button is added on page fp[0],
                    // so only the read-only image button remains.
                    stamper.AcroFields.RemoveField(fieldItem.Key);
                    stamper.AddAnnotation(pb.Field, (int)fp[0]);

                    break;
                case AcroFields.FIELD_TYPE_CHECKBOX:
                case AcroFields.FIELD_TYPE_RADIOBUTTON:
                case AcroFields.FIELD_TYPE_TEXT:
                    // Text size is forced to 6 points before the value is set, so the appearance
                    // is built at that size. A checkbox or radio group shows as selected only when
                    // the ToString result names one of its states.
                    form.SetFieldProperty(fieldItem.Key, "textsize", 6f, null);
                    form.SetField(fieldItem.Key, fieldItem.Value.ToString());
                    break;
                default:
                    break;
            }
        }

    }
}
