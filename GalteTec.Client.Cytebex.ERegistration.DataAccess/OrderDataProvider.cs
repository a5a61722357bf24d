/*
 * Reads and writes patient orders through stored procedures on the default Enterprise Library
 * database. Every method builds its own command, applies the shared timeout when it is non-zero
 * and binds its parameters. The create and save methods read one ResponseCode row, and some of
 * them copy a generated id back onto the object passed in. The other methods return a DataSet, a
 * single string or a list of entities. Some text columns are passed through the inherited
 * Encrypt/Decrypt helpers on the way in and out, so values written by PatientCreateOrderSave are
 * read back through matching decrypt calls in PatientCreateOrderGet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using System.Data.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;


namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// Exposes only static methods and holds no fields, so each call stands alone.
    /// </summary>
    public class OrderDataProvider : DataProviderBase
    {
        /// <summary>
        /// Inserts an order through OrderCreate. On Success, the generated OrderId is stored on the
        /// order passed in. It returns the procedure's code, or Unknown when no row comes back.
        /// </summary>
        public static ResponseCode OrderCreate(Order order)
        {
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command
            string _commandText = "OrderCreate";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            #region Parameters

            _db.AddInParameter(_command, "@PatientId", DbType.String, order.PatientId);
            _db.AddInParameter(_command, "@OrderNumber", DbType.String, order.OrderNumber);

            // When DispatchDate is null, no @DispatchDate parameter is added, so the procedure
            // sees it as not supplied.
            if (order.DispatchDate != null)
            {
                _db.AddInParameter(_command, "@DispatchDate", DbType.DateTime, order.DispatchDate);
            }

            #endregion

            #endregion

            // Execute the stored procedure
            using (System.Data.IDataReader _dataReader = _db.ExecuteReader(_command))
            {
                if (_dataReader.Read())
                {
                    // Text that is not a ResponseCode member name or number makes Enum.Parse throw
                    // ArgumentException.
                    ResponseCode resCode = (ResponseCode)Enum.Parse(typeof(ResponseCode), _dataReader["ResponseCode"].ToString());

                    if (resCode == ResponseCode.Success)
                    {
                        order.OrderId = _dataReader["OrderId"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), _dataReader["ResponseCode"].ToString());
                    }
                }

                return ResponseCode.Unknown;
            }
        }

        /// <summary>
        /// Inserts one order line. The order's PatientId and OrderNumber are sent with the line's
        /// own fields. Unlike OrderCreate, nothing is written back onto orderLine, so the caller
        /// gets only the response code.
        /// </summary>
        public static ResponseCode OrderLineCreate(OrderLine orderLine)
        {
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command
            string _commandText = "OrderLineCreate";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            #region Parameters

            _db.AddInParameter(_command, "@CostPerLine", DbType.Decimal, orderLine.CostPerLine);
            _db.AddInParameter(_command, "@CostPerProduct", DbType.String, orderLine.CostPerProduct);
            _db.AddInParameter(_command, "@DeliveryReferenceNumber", DbType.String, orderLine.DeliveryReferenceNumber);
            _db.AddInParameter(_command, "@ProductId", DbType.String, orderLine.ProductId);
            _db.AddInParameter(_command, "@Quantity", DbType.Int32, orderLine.Quantity);
            _db.AddInParameter(_command, "@DispatchDate", DbType.DateTime, orderLine.DispatchDate);
            _db.AddInParameter(_command, "@CrmDeliveryLineId", DbType.String, orderLine.CrmDeliveryLineId);
            _db.AddInParameter(_command, "@PatientId", DbType.String, orderLine.PatientId);
            _db.AddInParameter(_command, "@OrderNumber", DbType.String, orderLine.OrderNumber);

            // Only the order dispatch date is optional here. Every other field is always bound,
            // even when its value is null.
            if (orderLine.OrderDispatchDate != null)
            {
                _db.AddInParameter(_command, "@OrderDispatchDate", DbType.DateTime, orderLine.OrderDispatchDate);
            }
            _db.AddInParameter(_command, "@OrderPostCode", DbType.String, orderLine.OrderPostCode);
            _db.AddInParameter(_command, "@StandardMonthlyOrder", DbType.String, orderLine.StandardMonthlyOrder);
            _db.AddInParameter(_command, "@CrmCourierId", DbType.String, orderLine.CrmCourierId);

            #endregion

            #endregion

            // Execute the stored procedure
            using (System.Data.IDataReader _dataReader = _db.ExecuteReader(_command))
            {
                if (_dataReader.Read())
                {
                    ResponseCode resCode = (ResponseCode)Enum.Parse(typeof(ResponseCode), _dataReader["ResponseCode"].ToString());

                    if (resCode == ResponseCode.Success)
                    {
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), _dataReader["ResponseCode"].ToString());
                    }
                }

                return ResponseCode.Unknown;
            }
        }



        /// <summary>
        /// Returns every result set from PatientOrderSearch as tables in one DataSet, leaving the
        /// caller to read columns by name. ExecuteDataSet fills the DataSet in full before
        /// returning, so no reader is left open.
        /// </summary>
        public static DataSet PatientOrderSearch(string patientId)
        {
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command
            string _commandText = "PatientOrderSearch";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            _db.AddInParameter(_command, "@patientId", DbType.String, patientId);
            #endregion


            // Execute the stored procedure
            return _db.ExecuteDataSet(_command);
        }
        /// <summary>
        /// Returns the first row's NextDeliveryDate as text, or "" when there are no rows. A DBNull
        /// value also yields "", because DBNull.ToString returns an empty string. If the column
        /// comes back as a DateTime, its text follows the current culture's date format.
        /// </summary>
        public static string PatientOrderSearchNextDelivery(string patientId)
        {
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command
            string _commandText = "PatientOrderSearchNextDelivery";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            _db.AddInParameter(_command, "@patientId", DbType.String, patientId);
            #endregion

            using (IDataReader _datareader = _db.ExecuteReader(_command))
            {
                if (_datareader.Read())
                {
                    return _datareader["NextDeliveryDate"].ToString();
                }
                else
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Calls PatientOrderCreateSave, whose name differs from the method's. The id is bound only
        /// when non-empty. On Success, the returned PatientCreateOrderId is copied onto
        /// patientCreateOrder, which is otherwise left as it was.
        /// </summary>
        public static ResponseCode PatientCreateOrderSave(PatientCreateOrder patientCreateOrder, string userId)
        {
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command

            string _commandText = "PatientOrderCreateSave";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            #region Parameters
            if (!string.IsNullOrEmpty(patientCreateOrder.PatientCreateOrderId))
            {
                _db.AddInParameter(_command, "@PatientCreateOrderId", System.Data.DbType.String, patientCreateOrder.PatientCreateOrderId);
            }
            _db.AddInParameter(_command, "@OrderCrmReference", System.Data.DbType.String, patientCreateOrder.OrderCrmReference);
            _db.AddInParameter(_command, "@PatientId", System.Data.DbType.String, patientCreateOrder.PatientId);
            _db.AddInParameter(_command, "@ProductId", System.Data.DbType.String, patientCreateOrder.ProductId);
            _db.AddInParameter(_command, "@DeliveryDate", System.Data.DbType.DateTime, patientCreateOrder.DeliveryDate);
            _db.AddInParameter(_command, "@DeliveryNameAddressId", System.Data.DbType.String, patientCreateOrder.DeliveryNameAddressId);
            // The address and product description are passed through EncryptPatientData before
            // binding. PatientCreateOrderGet reads the same two columns back through
            // DecryptPatientData.
            _db.AddInParameter(_command, "@DeliveryNameAddress", System.Data.DbType.String, EncryptPatientData(patientCreateOrder.DeliveryNameAddress));
            _db.AddInParameter(_command, "@ProductDescription", System.Data.DbType.String, EncryptPatientData(patientCreateOrder.ProductDescription));
            _db.AddInParameter(_command, "@Quantity", System.Data.DbType.Int32, patientCreateOrder.Quantity);
            _db.AddInParameter(_command, "@UserId", System.Data.DbType.String, userId);
            // The entity's PlacedOrderGroupId is bound as @OrderGroupId, and PatientCreateOrderGet
            // maps the OrderGroupId column back to the same property.
            _db.AddInParameter(_command, "@OrderGroupId", System.Data.DbType.String, patientCreateOrder.PlacedOrderGroupId);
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
                        patientCreateOrder.PatientCreateOrderId = _dataReader["PatientCreateOrderId"].ToString();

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
        /// <summary>
        /// Builds one PatientCreateOrder per row in the order the procedure returns them. The list
        /// is empty, not null, for a patient with no rows.
        /// </summary>
        public static List<PatientCreateOrder> PatientCreateOrderGet(string patientId)
        {
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command
            string _commandText = "PatientCreateOrderGet";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            _db.AddInParameter(_command, "@patientId", DbType.String, patientId);
            #endregion

            List<PatientCreateOrder> returnList = new List<PatientCreateOrder>();

            using (IDataReader _datareader = _db.ExecuteReader(_command))
            {
                while (_datareader.Read())
                {
                    PatientCreateOrder po = new PatientCreateOrder();
                    po.PatientCreateOrderId = _datareader["PatientCreateOrderId"].ToString();
                    po.PatientId = _datareader["PatientId"].ToString();
                    // Unboxing casts need the exact column type. Quantity must come back as int
                    // and RowNumber as long, so for example an int RowNumber or any DBNull in
                    // these columns throws InvalidCastException.
                    po.DeliveryDate = (DateTime)_datareader["DeliveryDate"];
                    po.DeliveryNameAddress = DecryptPatientData(_datareader["DeliveryNameAddress"].ToString());
                    po.ProductId = _datareader["ProductId"].ToString();
                    po.ProductDescription = DecryptPatientData(_datareader["ProductDescription"].ToString());
                    po.Quantity = (int)_datareader["Quantity"];
                    po.DateCreated = (DateTime)_datareader["DateCreated"];
                    po.RowNumber = (long)_datareader["RowNumber"];
                    // The SubmittedDate column is kept as text in SubmitedDate, while
                    // SubmittedMinDate fills ActualSubmittedDate as a DateTime.
                    po.SubmitedDate = _datareader["SubmittedDate"].ToString();
                    po.ActualSubmittedDate = (DateTime)_datareader["SubmittedMinDate"];
                    po.OrderStatus = _datareader["OrderStatus"].ToString();
                    po.PlacedOrderGroupId = _datareader["OrderGroupId"].ToString();

                    // When the column is DBNull, H2HApprovedQuantity is left at whatever value a
                    // new PatientCreateOrder gives it.
                    if (_datareader["H2HApprovedQuantity"] != null && _datareader["H2HApprovedQuantity"] != DBNull.Value)
                    {
                        po.H2HApprovedQuantity = (int)_datareader["H2HApprovedQuantity"];
                    }
                    // The HCP names go through DecryptUserData rather than DecryptPatientData.
                    po.HCPFirstName = DecryptUserData(_datareader["HCPFirstName"].ToString());
                    po.HCPLastName = DecryptUserData(_datareader["HCPLastName"].ToString());
                    returnList.Add(po);
                }
            }
            return returnList;
        }
        /// <summary>
        /// Runs CheckHolidayForCreateOrder with no parameters. Each row becomes a
        /// PatientCreateOrder with only HolidayDate filled in, so the list is used as a list of
        /// dates. A DBNull HolidayDate throws InvalidCastException.
        /// </summary>
        public static List<PatientCreateOrder> CheckValidDeliveryDate()
        {
            Database _db = DatabaseFactory.CreateDatabase();

            #region Command
            string _commandText = "CheckHolidayForCreateOrder";
            DbCommand _command = _db.GetStoredProcCommand(_commandText);

            int _timeOut = 0;

            _timeOut = UtilityHelper.SetCommandTimeout;

            if (_timeOut != 0)
            {
                _command.CommandTimeout = _timeOut;
            }

            #endregion

            List<PatientCreateOrder> returnList = new List<PatientCreateOrder>();

            using (IDataReader _datareader = _db.ExecuteReader(_command))
            {
                while (_datareader.Read())
                {
                    PatientCreateOrder po = new PatientCreateOrder();
                    po.HolidayDate = (DateTime)_datareader["HolidayDate"];
                    returnList.Add(po);
                }
            }
            return returnList;
        }
    }
}
