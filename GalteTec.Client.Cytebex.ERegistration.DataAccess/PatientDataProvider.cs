/*
 * Looks up patient data through stored procedures on the default Enterprise Library database from
 * DatabaseFactory, one procedure per method, with a new command built on each call. Each string
 * lookup returns "" when its required inputs are empty or when the reader yields no row. The
 * shared UtilityHelper.SetCommandTimeout is applied only when it is nonzero. The hospital number
 * is upper-cased and passed through EncryptPatientData before it is sent. PatientGet only forwards
 * to its two-argument overload.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider : DataProviderBase
    {
        /// <summary>
        /// PatientSearchPatientId
        /// </summary>
        /// <param name="patientCrmReference"></param>
        /// <param name="patientHospitalNumber"></param>
        /// <returns></returns>
        public static string PatientSearchPatientId(string patientCrmReference, string patientHospitalNumber)
        {
            // When both keys are empty, "" is returned without a database call. When only one key
            // is given, only that parameter is added to the command.
            if (string.IsNullOrEmpty(patientCrmReference) && string.IsNullOrEmpty(patientHospitalNumber)) return "";

            var dataProvider = DatabaseFactory.CreateDatabase();
            const string commandText = "PatientSearchPatientId";
            var dbCommand = dataProvider.GetStoredProcCommand(commandText);

            var intSetCommandTimeout = 0;
            intSetCommandTimeout = UtilityHelper.SetCommandTimeout;
            // A zero SetCommandTimeout leaves the command at the provider's default timeout.
            if (intSetCommandTimeout != 0) dbCommand.CommandTimeout = intSetCommandTimeout;
            if (!string.IsNullOrEmpty(patientCrmReference)) dataProvider.AddInParameter(dbCommand, "@crmReference", DbType.String, patientCrmReference);
            // Upper-casing first means "ab12" and "AB12" reach EncryptPatientData as the same
            // string.
            if (!string.IsNullOrEmpty(patientHospitalNumber)) dataProvider.AddInParameter(dbCommand, "@patientHospitalNumber", DbType.String, EncryptPatientData(patientHospitalNumber.ToUpper()));

            using (var dataReader = dataProvider.ExecuteReader(dbCommand))
            {
                // Only the first row is read, and any further rows are ignored.
                if (!dataReader.Read()) return "";
                return dataReader["PatientId"].ToString();
            }
        }

        /// <summary>
        /// PatientGetPatientStatus
        /// </summary>
        /// <param name="patientCrmReference"></param>
        /// <returns></returns>
        public static string PatientGetPatientStatus(string patientCrmReference)
        {
            if (string.IsNullOrEmpty(patientCrmReference)) return "";

            var dataProvider = DatabaseFactory.CreateDatabase();
            const string commandText = "PatientGetPatientStatus";
            var dbCommand = dataProvider.GetStoredProcCommand(commandText);

            var intSetCommandTimeout = 0;
            intSetCommandTimeout = UtilityHelper.SetCommandTimeout;
            if (intSetCommandTimeout != 0) dbCommand.CommandTimeout = intSetCommandTimeout;
            if (!string.IsNullOrEmpty(patientCrmReference)) dataProvider.AddInParameter(dbCommand, "@crmReference", DbType.String, patientCrmReference);

            using (var dataReader = dataProvider.ExecuteReader(dbCommand))
            {
                if (!dataReader.Read()) return "";
                // Joins the reference, two spaces and the status short code, so "CR1" and "A" give
                // "CR1  A". A DBNull code gives "CR1" followed by two spaces, because DBNull
                // converts to an empty string.
                return patientCrmReference + "  " + dataReader["PatientSubmissionStatusShortCode"];
            }
        }

        /// <summary>
        /// Patient Search Amendment Id
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="regimentId"></param>
        /// <returns></returns>
        public static string PatientSearchAmendmentId(string patientId, string regimentId)
        {
            // Both ids are required. If either is empty, the method skips the database and returns
            // "".
            if (!string.IsNullOrEmpty(patientId) && !string.IsNullOrEmpty(regimentId))
            {
                var dataProvider = DatabaseFactory.CreateDatabase();
                const string commandText = "PatientSearchAmendmentId";
                var dbCommand = dataProvider.GetStoredProcCommand(commandText);

                var intSetCommandTimeout = 0;
                intSetCommandTimeout = UtilityHelper.SetCommandTimeout;
                if (intSetCommandTimeout != 0) dbCommand.CommandTimeout = intSetCommandTimeout;
                dataProvider.AddInParameter(dbCommand, "@patientId", DbType.String, patientId);
                dataProvider.AddInParameter(dbCommand, "@RegimentId", DbType.String, regimentId);

                using (var dataReader = dataProvider.ExecuteReader(dbCommand))
                {
                    // Returns the RegimentId column of the first row. With no row, the using block
                    // closes the reader and control reaches the "" return.
                    if (dataReader.Read()) return dataReader["RegimentId"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Patient by Id
        /// </summary>
        /// <param name="patientId"></param>
        /// <returns></returns>
        public static Patient PatientGet(string patientId)
        {
            // Passes "" as the second argument to the two-argument overload.
            return PatientGet(patientId, "");
        }
    }
}
