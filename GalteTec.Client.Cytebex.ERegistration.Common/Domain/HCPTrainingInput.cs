/*
 * Request and reply shapes for an HCP training activity. Every input field is a string, so dates
 * and yes/no answers travel as text, and nothing here checks a field's value or its relation to
 * another field. The reply has the same five fields as ActivityOutput and is built on CommonDTO.
 * SyncDTO's NewActivity and OldActivity carry this input as their training slot.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class HCPTrainingInput
    {
        public string daterequested { get; set; }
        public string requestor { get; set; }
        public string requestorid { get; set; }
        public string requestorposition { get; set; }
        public string receivinganaid { get; set; }
        public string activitysourceid { get; set; }
        public string activityrecipientid { get; set; }
        public string activitytypeid { get; set; }
        public string daterequiredby { get; set; }
        public string trainingtype { get; set; }
        public string kpireason { get; set; }
        public string isactivitykpirelated { get; set; }
        public string iswithinkpitimeframe { get; set; }
        public string issendsms { get; set; }
        public string createdby { get; set; }
        /// <summary>
        /// The yes/no answers isthispersontobetrained and isthistraininglocation sit beside the
        /// free-text persontobetrained and traininglocation; nothing here ties an answer to its
        /// text.
        /// </summary>
        public string isexistingpatient { get; set; }
        public string isthispersontobetrained { get; set; }
        public string isthistraininglocation { get; set; }
        public string trainingrequirements { get; set; }
        public string persontobetrained { get; set; }
        public string traininglocation { get; set; }
        /// <summary>
        /// activityid and offlineid are both optional strings, as in ActivityInput, so one shape
        /// can describe a record with or without a server id.
        /// </summary>
        public string activityid { get; set; }
        public string offlineid { get; set; }
        public string dob { get; set; }
        public string activityrecipientname { get; set; }
        public string isrequestinghcpabbott { get; set; }
        public string isrecipienthcpabbott { get; set; }
        public string requestinghcptrustid { get; set; }
        public string recipienthcptrustid { get; set; }
        public string activitytaskids { get; set; }
        public string additionalinfo { get; set; }
        /// <summary>
        /// requestorHCPtrust is a separate property from requestinghcptrustid, and both can be set
        /// independently.
        /// </summary>
        public string requestorHCPtrust { get; set; }



    }


    public class HCPTrainingOutput : CommonDTO
    {
        public string activityid { get; set; }
        public string startdate { get; set; }
        public string enddate { get; set; }
        public string nextavailablebusinessdate { get; set; }
        public string messagecode { get; set; }
    }
}
