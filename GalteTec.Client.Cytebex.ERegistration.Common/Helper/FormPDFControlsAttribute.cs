/*
 * Attributes that tag a data property with one or more PDF field names; FillPDFFormsTest reads the
 * first one found, including the single-name subclass, and copies the property's value into each
 * named field.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    public class FormPDFControlsAttribute : Attribute
    {
        public string[] ControlNames { get; set; }

        public FormPDFControlsAttribute(params string[] controlNames)
        {
            ControlNames = controlNames;
        }
    }

    public class FormPdfControlAttribute : FormPDFControlsAttribute
    {
        public FormPdfControlAttribute(string controlName) : base(new[] { controlName })
        {
        }
    }
}
