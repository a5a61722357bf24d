/*
 * Bundles ten lookup lists into one ReferringHealthBoardMasterOutput, each list holding a
 * different master-data type. The constructor creates every list empty, so a consumer can iterate
 * or add without null checks, although the public setters still allow a list to be replaced. The
 * ten item classes share one shape: an id and a name as strings, a DateCreated, a read-only
 * CreatedDetails text built from it, and an IsDeleted flag. Only the output class derives from
 * EntityBase.
 */
using System;
using System.Collections.Generic;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class ReferringHealthBoardMasterOutput : EntityBase
    {
        public List<ReferringHealthBoard> referringhealthboard { get; set; }
        public List<ClinicalTeam> clinicalteam { get; set; }
        public List<TubeType> tubetype { get; set; }
        public List<FeedAdministration> feedadministration { get; set; }
        public List<ReasonForStopping> reasonforstopping { get; set; }
        public List<DiagnosisCategory> diagnosiscategory { get; set; }
        public List<PatientArea> patientarea { get; set; }
        public List<CommunityPrescribingLocationSeen> communityprescribinglocationseen { get; set; }
        public List<CommunityPrescribingOutcomeStatus> communityprescribingoutcomestatus { get; set; }
        public List<ACBSIndicator> acbsindicators { get; set; }

        /// <summary>
        /// Each list is allocated here rather than left null; any new list property needs its own
        /// line here to get the same guarantee.
        /// </summary>
        public ReferringHealthBoardMasterOutput()
        {
            referringhealthboard = new List<ReferringHealthBoard>();
            clinicalteam = new List<ClinicalTeam>();
            tubetype = new List<TubeType>();
            feedadministration = new List<FeedAdministration>();
            reasonforstopping = new List<ReasonForStopping>();
            diagnosiscategory = new List<DiagnosisCategory>();
            patientarea = new List<PatientArea>();
            communityprescribinglocationseen = new List<CommunityPrescribingLocationSeen>();
            communityprescribingoutcomestatus = new List<CommunityPrescribingOutcomeStatus>();
            acbsindicators = new List<ACBSIndicator>();
        }
    }

    /// <summary>
    /// Item classes hold no reference back to the output class; an item belongs to the bundle only
    /// by being in one of its lists.
    /// </summary>
    public class ReferringHealthBoard
    {

        public String ReferringHealthBoardId { get; set; }
        public String ReferringHealthBoardName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            // This is a custom format with the day first and a 24-hour clock: day 5, month 3 at
            // 14:07 gives "05/03/", then the four-digit year, then " 14:07". The "/" and ":" are
            // replaced by the current culture's separators, and an unset DateCreated prints
            // DateTime.MinValue.
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        public bool IsDeleted { get; set; }
    }
    public class ClinicalTeam
    {

        public String ClinicalTeamId { get; set; }
        public String ClinicalTeamName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            // Same format as the other CreatedDetails getters; it is recomputed on every read, so
            // it always follows DateCreated.
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        public bool IsDeleted { get; set; }
    }
    public class TubeType
    {
        public String TubeTypeId { get; set; }
        public String TubeTypeName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        public bool IsDeleted { get; set; }
    }
    public class FeedAdministration
    {
        public String FeedAdministrationId { get; set; }
        public String FeedAdministrationName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        public bool IsDeleted { get; set; }
    }
    public class ReasonForStopping
    {
        public String ReasonForStoppingId { get; set; }
        public String ReasonForStoppingName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        /// <summary>
        /// IsDeleted defaults to false, and nothing in these classes filters deleted items out of
        /// the lists.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
    public class DiagnosisCategory
    {

        public String DiagnosisCategoryId { get; set; }
        public String DiagnosisCategoryName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        public bool IsDeleted { get; set; }
    }
    public class PatientArea
    {

        public String PatientAreaId { get; set; }
        public String PatientAreaName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        public bool IsDeleted { get; set; }
    }
    public class CommunityPrescribingLocationSeen
    {

        /// <summary>
        /// These id and name members are called LocationSeenId and LocationSeenName instead of
        /// following the class name like the earlier classes.
        /// </summary>
        public String LocationSeenId { get; set; }
        public String LocationSeenName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        public bool IsDeleted { get; set; }
    }
    public class CommunityPrescribingOutcomeStatus
    {

        /// <summary>
        /// Likewise, OutcomeStatusId and OutcomeStatusName are shortened relative to the class
        /// name.
        /// </summary>
        public String OutcomeStatusId { get; set; }
        public String OutcomeStatusName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        public bool IsDeleted { get; set; }
    }
    public class ACBSIndicator
    {
        public String ACBSIndicatorId { get; set; }
        public String ACBSIndicatorName { get; set; }
        public DateTime DateCreated { get; set; }
        public String CreatedDetails
        {
            get { return DateCreated.ToString("dd/MM/yyyy HH:mm"); }
        }
        public bool IsDeleted { get; set; }
    }
}
