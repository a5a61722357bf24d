/*
 * Request and result shapes for the forms linked to an activity. The input carries only an
 * activity id, and each output row describes one linked form: its names, file and path, its dates,
 * and the activity's type and status ids.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class FormAssociationInput
    {
        public string activityid { get; set; }
    }
    public class FormAssociationOutput
    {
        public string formassociationid { get; set; }
        public string activityid { get; set; }
        public string formid { get; set; }
        public string formname { get; set; }
        public string datecreated { get; set; }
        public string datemodified { get; set; }
        public string filename { get; set; }
        public string formpath { get; set; }
        public string displayname { get; set; }
        public string activitytypeid { get; set; }
        public string activitystatusid { get; set; }
    }
}
