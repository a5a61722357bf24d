/*
 * Tracks one patient within a migration task. It pairs the stored migration fields with patient
 * details and five lists of error messages grouped by area. It does not derive from EntityBase.
 */
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class MigrationTaskPatient
    {
        //Table fields 
        public string MigrationTaskPatientId { get; set; }
        public string PatientCrmReference { get; set; }
        public string PatientName { get; set; }
        public string MigrationTaskId { get; set; }
        public bool IsMigrated { get; set; }
        /// <summary>
        /// Nullable. IsMigrated and DateMigrated are separate properties, and nothing here keeps
        /// them consistent.
        /// </summary>
        public DateTime? DateMigrated { get; set; }
        public string MigrationError { get; set; }


        //value fields
        public string PatientId { get; set; }
        public string CrmReference { get; set; }
        public string PatientAutoNumber { get; set; }
        public string PatientHospitalNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Concatenates first and last name with a space. Null parts count as empty, so a missing
        /// last name leaves a trailing space.
        /// </summary>
        public string Name { get { return FirstName + " " + LastName; } }

        //helper lists fileds
        public List<string> ErrorsDetail = new List<string>();
        public List<string> ErrorsPlasticAncillary = new List<string>();
        public List<string> ErrorsFeed = new List<string>();
        public List<string> ErrorsPump = new List<string>();
        public List<string> ErrorsRegistration = new List<string>();


        public MigrationTaskPatient()
        {

        }
    }
}
