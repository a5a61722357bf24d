/*
 * Saves and searches three small lookup lists through stored procedures on the default Enterprise
 * Library database. Every method creates its own database and command, applies the shared timeout
 * setting when it is non-zero, binds the parameters, runs the procedure and disposes the reader
 * before returning. The save methods read only the first result row, turn its ResponseCode text
 * into the enum and, on success, copy the generated id back onto the entity the caller passed in.
 * The search methods turn every row into an entity and key it by its id. The methods hold no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Data.Common;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// Lookup Data Access Object
    /// </summary>
    public partial class LookupDataProvider : DataProviderBase
    {
        #region ACBSIndicator

        /// <summary>
        /// Returns the procedure's own ResponseCode, or Unknown when it returns no rows. The
        /// caller's object is changed only on success, when its id is replaced by the one the
        /// procedure returns. acbsIndicator must not be null.
        /// </summary>
        public static ResponseCode ACBSIndicatorSave(ACBSIndicator acbsIndicator, string userId)
        {
            // With no name given, CreateDatabase resolves the default database from configuration,
            // so every call builds a fresh Database and command.
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command

            string _commandText = "ACBSIndicatorSave";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            // A configured value of 0 leaves the provider's default command timeout in place. Any
            // other value, for example 120, replaces it for this command only.
            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            #region Parameters
            // When the id is null or empty, no @ACBSIndicatorId parameter is added at all, so the
            // procedure sees it as not supplied. A non-empty id is passed as is.
            if (!string.IsNullOrEmpty(acbsIndicator.ACBSIndicatorId))
            {
                _db.AddInParameter(_command, "@ACBSIndicatorId", System.Data.DbType.String, acbsIndicator.ACBSIndicatorId);
            }
            _db.AddInParameter(_command, "@ACBSIndicatorName", System.Data.DbType.String, acbsIndicator.ACBSIndicatorName);
            _db.AddInParameter(_command, "@IsActive", System.Data.DbType.String, acbsIndicator.IsDeleted);
            _db.AddInParameter(_command, "@UserId", System.Data.DbType.String, userId);
            #endregion

            #endregion

            // Execute the stored procedure
            using (System.Data.IDataReader _dataReader = _db.ExecuteReader(_command))
            {
                if (_dataReader.Read())
                {
                    // Enum.Parse accepts either a member name or its numeric text. Text that
                    // matches no ResponseCode member throws ArgumentException, so an unexpected
                    // value surfaces as an exception rather than as Unknown.
                    ResponseCode resCode = (ResponseCode)Enum.Parse
                   (typeof(ResponseCode), _dataReader["ResponseCode"].ToString());

                    if (resCode == ResponseCode.Success)
                    {
                        // This runs only on Success. On any other code the entity keeps whatever
                        // id it had before the call.
                        acbsIndicator.ACBSIndicatorId = _dataReader["ACBSIndicatorId"].ToString();

                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse
                               (typeof(ResponseCode), _dataReader["ResponseCode"].ToString());
                    }
                }

                // Reached only when the procedure returns no rows at all.
                return ResponseCode.Unknown;
            }
        }
        #endregion
        #region Outcome Status
        public static Dictionary<string, CommunityPrescribingOutcomeStatus> OutcomeStatusSearch(string outcomeStatusId, bool? isDeleted)
        {
            Dictionary<string, CommunityPrescribingOutcomeStatus> _table = new Dictionary<string, CommunityPrescribingOutcomeStatus>();

            Database _db = DatabaseFactory.CreateDatabase();

            #region Command
            string _commandText = "OutcomeStatusSearch";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            #region Parameters

            if (!string.IsNullOrEmpty(outcomeStatusId))
            {
                _db.AddInParameter(_command, "@OutcomeStatusId", System.Data.DbType.String, outcomeStatusId);
            }

            if (isDeleted != null)
            {
                _db.AddInParameter(_command, "@IsDeleted", System.Data.DbType.Boolean, isDeleted);
            }

            #endregion

            #endregion

            // Execute the stored procedure
            using (System.Data.IDataReader _dataReader = _db.ExecuteReader(_command))
            {
                while (_dataReader.Read())
                {
                    CommunityPrescribingOutcomeStatus Result = new CommunityPrescribingOutcomeStatus();                  

                    Result.OutcomeStatusName = _dataReader["OutcomeStatusName"].ToString();
                    Result.OutcomeStatusId = _dataReader["OutcomeStatusId"].ToString();
                    // These direct casts require non-null values of exactly these column types. A
                    // DBNull in DateCreated or IsDeleted throws InvalidCastException and ends the
                    // whole search.
                    Result.DateCreated = (DateTime)_dataReader["DateCreated"];
                    Result.IsDeleted = (bool)_dataReader["IsDeleted"];

                    // Dictionary.Add throws ArgumentException on a repeated key, so the procedure
                    // must return each OutcomeStatusId at most once.
                    _table.Add(Result.OutcomeStatusId, Result);
                }
            }
            return _table;
        }
        public static ResponseCode OutcomeStatusSave(CommunityPrescribingOutcomeStatus outcomeStatus, string userId)
        {
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command

            string _commandText = "OutcomeStatusSave";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            #region Parameters
            if (!string.IsNullOrEmpty(outcomeStatus.OutcomeStatusId))
            {
                _db.AddInParameter(_command, "@OutcomeStatusId", System.Data.DbType.String, outcomeStatus.OutcomeStatusId);
            }
            _db.AddInParameter(_command, "@OutcomeStatusName", System.Data.DbType.String, outcomeStatus.OutcomeStatusName);
            _db.AddInParameter(_command, "@IsActive", System.Data.DbType.String, outcomeStatus.IsDeleted);
            _db.AddInParameter(_command, "@UserId", System.Data.DbType.String, userId);
            #endregion

            #endregion

            // Execute the stored procedure
            using (System.Data.IDataReader _dataReader = _db.ExecuteReader(_command))
            {
                // Only the first row is read. Any later rows are discarded when the reader is
                // disposed.
                if (_dataReader.Read())
                {
                    ResponseCode resCode = (ResponseCode)Enum.Parse
                   (typeof(ResponseCode), _dataReader["ResponseCode"].ToString());

                    if (resCode == ResponseCode.Success)
                    {
                        outcomeStatus.OutcomeStatusId = _dataReader["OutcomeStatusId"].ToString();

                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse
                        (typeof(ResponseCode), _dataReader["ResponseCode"].ToString());
                    }
                }

                return ResponseCode.Unknown;
            }
        }
        #endregion
        #region Community Prescribing Location Seen

        /// <summary>
        /// Works like OutcomeStatusSearch against LocationSeenSearch. Each filter is bound only
        /// when supplied, and the dictionary is keyed by LocationSeenId.
        /// </summary>
        public static Dictionary<string, CommunityPrescribingLocationSeen> LocationSeenSearch(string locationSeenId, bool? isDeleted)
        {
            Dictionary<string, CommunityPrescribingLocationSeen> _table = new Dictionary<string, CommunityPrescribingLocationSeen>();

            Database _db = DatabaseFactory.CreateDatabase();

            #region Command
            string _commandText = "LocationSeenSearch";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            #region Parameters

            if (!string.IsNullOrEmpty(locationSeenId))
            {
                _db.AddInParameter(_command, "@LocationSeenId", System.Data.DbType.String, locationSeenId);
            }

            if (isDeleted != null)
            {
                _db.AddInParameter(_command, "@IsDeleted", System.Data.DbType.Boolean, isDeleted);
            }

            #endregion

            #endregion

            // Execute the stored procedure
            using (System.Data.IDataReader _dataReader = _db.ExecuteReader(_command))
            {
                while (_dataReader.Read())
                {
                    CommunityPrescribingLocationSeen Result = new CommunityPrescribingLocationSeen();

                    Result.LocationSeenName = _dataReader["LocationSeenName"].ToString();
                    Result.LocationSeenId = _dataReader["LocationSeenId"].ToString();
                    Result.DateCreated = (DateTime)_dataReader["DateCreated"];
                    // A DBNull in DateCreated or IsDeleted throws InvalidCastException here.
                    Result.IsDeleted = (bool)_dataReader["IsDeleted"];

                    // A repeated LocationSeenId in the results throws ArgumentException from Add.
                    _table.Add(Result.LocationSeenId, Result);
                }
            }
            return _table;
        }

        /// <summary>
        /// Works like the other save methods. On Success, locationSeen.LocationSeenId is
        /// overwritten with the id the procedure returns.
        /// </summary>
        public static ResponseCode LocationSeenSave(CommunityPrescribingLocationSeen locationSeen, string userId)
        {
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command

            string _commandText = "LocationSeenSave";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            #region Parameters
            if (!string.IsNullOrEmpty(locationSeen.LocationSeenId))
            {
                _db.AddInParameter(_command, "@LocationSeenId", System.Data.DbType.String, locationSeen.LocationSeenId);
            }
            _db.AddInParameter(_command, "@LocationSeenName", System.Data.DbType.String, locationSeen.LocationSeenName);
            _db.AddInParameter(_command, "@IsActive", System.Data.DbType.String, locationSeen.IsDeleted);
            _db.AddInParameter(_command, "@UserId", System.Data.DbType.String, userId);
            #endregion

            #endregion

            // Execute the stored procedure
            using (System.Data.IDataReader _dataReader = _db.ExecuteReader(_command))
            {
                if (_dataReader.Read())
                {
                    ResponseCode resCode = (ResponseCode)Enum.Parse
                   (typeof(ResponseCode), _dataReader["ResponseCode"].ToString());

                    if (resCode == ResponseCode.Success)
                    {
                        locationSeen.LocationSeenId = _dataReader["LocationSeenId"].ToString();

                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse
                        (typeof(ResponseCode), _dataReader["ResponseCode"].ToString());
                    }
                }

                // No row means no status was reported, which is mapped to Unknown.
                return ResponseCode.Unknown;
            }
        }
        #endregion


    }
}
