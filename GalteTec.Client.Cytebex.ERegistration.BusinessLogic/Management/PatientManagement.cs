/*
 * Static layer over PatientDataProvider. Reads, product saves, discharge acceptance and migration
 * marking are passed straight through, while PatientSave and PatientRegistrationSubmit can also
 * refresh the patient's Lucene search entry after a successful write. That refresh reloads the
 * patient by id through PatientDataProvider.PatientGet rather than indexing the caller's object.
 * Exceptions in the two saving methods go to ExceptionHandler and are rethrown; exceptions in the
 * index refresh go to ExceptionHandler and are not rethrown.
 */
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Search;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management
{
    public static class PatientManagement
    {
        public static Patient PatientEregSpecificDataGet(string patientId, string trustId, bool isHcpDeleted)
        {
            return PatientDataProvider.PatientEregSpecificDataGet(patientId, trustId, isHcpDeleted);
        }

        public static List<PatientProduct> PatientGetEregSpecificProductsData(string patientId, string crmReference)
        {
            return PatientDataProvider.PatientGetEregSpecificProductsData(patientId, crmReference);
        }

        public static ResponseCode PatientProductSave(PatientProduct patientProduct, string userId)
        {
            return PatientDataProvider.PatientProductSave(patientProduct, userId);
        }

        /// <summary>
        /// Saves the patient. The Lucene cache entry is refreshed here only when isSaveInLuceneCache
        /// is set; the migration passes false and calls PatientSaveInLuceneCache after its commit.
        /// </summary>
        public static ResponseCode PatientSave(Patient patient, string userId, bool isSaveInLuceneCache)
        {
            try
            {
                var result = PatientDataProvider.PatientSave(patient, userId);
                // The index is touched only when the save returns Success; any other ResponseCode
                // is returned unchanged and leaves the index as it was.
                if (isSaveInLuceneCache && result == ResponseCode.Success)
                {
                    PatientSaveInLuceneCache(patient.PatientId);
                }
                return result;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                // A bare throw rethrows the same exception with its original stack trace once
                // ExceptionHandler has processed it.
                throw;
            }
        }

        /// <summary>
        /// Submits the patient registration; the current regiment id the data layer returns is not
        /// passed on. The Lucene cache entry is refreshed here only when isSaveInLuceneCache is set.
        /// </summary>
        public static ResponseCode PatientRegistrationSubmit(string patientId, bool isAmendment, string userId, bool isAutoAccept, bool isSaveInLuceneCache)
        {
            try
            {
                string currentRegimentId;
                var result = PatientDataProvider.PatientRegistrationSubmit(patientId, isAmendment, userId, isAutoAccept, out currentRegimentId);
                // Here the success value is CrsRequestSucceeded, not Success as in PatientSave, so
                // each method's check must be changed on its own.
                if (isSaveInLuceneCache && result == ResponseCode.CrsRequestSucceeded)
                {
                    PatientSaveInLuceneCache(patientId);
                }
                return result;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        public static void PatientDischargeAccept(string patientId, string crmReference, DateTime dateTimeAccepted, string userId)
        {
            PatientDataProvider.PatientDischargeAccept(patientId, crmReference, dateTimeAccepted, userId);
        }

        /// <summary>
        /// Unlike the saving methods, this does not refresh the Lucene entry;
        /// PatientSaveInLuceneCache has to be called for that.
        /// </summary>
        public static void PatientMarkAsMigrated(string patientId, string userId)
        {
            PatientDataProvider.PatientMarkAsMigrated(patientId, userId);
        }

        public static void PatientSaveInLuceneCache(string patientId)
        {
            try
            {
                // Indexing the freshly read record means the index holds what the data layer
                // stored, not the in-memory object passed to PatientSave.
                PatientLuceneSearch.AddUpdateLuceneIndex(PatientDataProvider.PatientGet(patientId));
            }
            catch (Exception ex)
            {
                // Not rethrown, so a failed index update leaves the caller's save result intact.
                ExceptionHandler.ProcessException(ex);
            }
        }
    }
}
