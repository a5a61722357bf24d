/*
 * Static business-layer facade that passes order and patient-order calls through to
 * OrderDataProvider. The create and save methods keep one pattern: UserException is rethrown
 * untouched, while any other exception is first passed to ExceptionHandler.ProcessException and
 * then rethrown. The search and get methods have no such handling, so their exceptions reach the
 * caller without going through ExceptionHandler.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management
{
    public static class OrderManagement
    {
        /// <summary>
        /// to create a order
        /// </summary>
        public static Common.Enumeration.ResponseCode OrderCreate(Order order)
        {
            try
            {
                // The provider's ResponseCode is returned as is, so the caller must check it for
                // failure.
                return OrderDataProvider.OrderCreate(order);
            }
            catch (UserException)
            {
                // UserException skips ExceptionHandler, so user-level errors reach the caller
                // without being processed.
                throw;
            }
            catch (Exception exception)
            {
                ExceptionHandler.ProcessException(exception);
                // A bare throw keeps the original stack trace after the exception has been
                // processed.
                throw;
            }
        }

        /// <summary>
        /// to create a order line
        /// </summary>
        public static Common.Enumeration.ResponseCode OrderLineCreate(OrderLine orderLine)
        {
            try
            {
                return OrderDataProvider.OrderLineCreate(orderLine);
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception exception)
            {
                ExceptionHandler.ProcessException(exception);
                throw;
            }
        }

        /// <summary>
        /// There is no try/catch here, so provider exceptions propagate without being processed.
        /// </summary>
        public static System.Data.DataSet PatientOrderSearch(String patientId)
        {
            return OrderDataProvider.PatientOrderSearch(patientId);
        }

        public static String PatientOrderSearchNextDelivery(String patientId)
        {
            return OrderDataProvider.PatientOrderSearchNextDelivery(patientId);
        }

        public static void PatientCreateOrderSave(PatientCreateOrder patientCreateOrder, string userId)
        {
                try
                {
                    Common.Enumeration.ResponseCode result = OrderDataProvider.PatientCreateOrderSave(patientCreateOrder, userId);
                    // A non-Success code becomes an ApplicationException that the general catch
                    // below handles, so it is processed and rethrown and the method returns
                    // nothing on failure.
                    if (result != GalteTec.Client.Cytebex.ERegistration.Common.Enumeration.ResponseCode.Success)
                        throw new ApplicationException("The system was unable to process your last request.");
                }
                catch (UserException)
                {
                    throw;
                }
                catch (Exception exception)
                {
                    ExceptionHandler.ProcessException(exception);
                    throw;
                }                 
        }

        public static List<PatientCreateOrder> PatientCreateOrderGet(String patientId)
        {
            return OrderDataProvider.PatientCreateOrderGet(patientId);
        }

        /// <summary>
        /// Takes no patient id, so the list covers whatever the provider returns overall.
        /// </summary>
        public static List<PatientCreateOrder> CheckValidDeliveryDate()
        {
            return OrderDataProvider.CheckValidDeliveryDate();
		}
    }
}
