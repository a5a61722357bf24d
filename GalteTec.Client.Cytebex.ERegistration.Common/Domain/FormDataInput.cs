/*
 * Form request and result shapes. FormDataInput and FormDetailsOutput add nothing to TubeData, so
 * tube details go in and come back with the same six string fields, keyed by TubeData.activityId.
 * FormDetailsInput asks by activityid alone, and FormDataOutput reports a status and a message.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class FormDataInput : TubeData
    {
    }

    public class FormDataOutput
    {
        public string activityid { get;  set; }
        public string status { get; set; }
        public string message { get; set; }
    }

    public class FormDetailsInput
    {
        public string activityid { get;  set; }
    }

    public class FormDetailsOutput:TubeData
    {

    }

  


    public class FormDTO
    {
        
    }

    /// <summary>
    /// Inherits every OutofHoursInput field, ids included, and adds display names, times and
    /// outcome text as strings, so one object holds both the ids and their readable values;
    /// FormInput creates one of these in its constructor.
    /// </summary>
    public class Form11Input : OutofHoursInput
    {
        public string natureofproblemname { get; set; }
        public string reasonforproblem { get; set; }
        public string phonecalloutcomename { get; set; }
        public string followupoutcomename { get; set; }
        public string followupoutcomeother { get;  set; }
        public string trustname { get; set; }
        public string timeofcallfromjamcoordinator { get; set; }
        public string timeofanacalltopatient { get; set; }
        public string responsetime { get; set; }
        public string followupoutcomedetails { get; set; }   
    }
}
