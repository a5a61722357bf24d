/*
 * Groups fixed strings: error messages, date patterns, response codes, bit and time defaults, role
 * and patient type labels, and the JSON content type.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common
{
    public static class SystemConstant
    {
        //Error message
        public const string ERROR_SYSTEM_FRIENDLY_MESSAGE = "A system error occurred whilst processing your last request.";
        public const string ERROR_NURSEFORMS_SIGN_PASSWORD_EMPTY = "Signature password is not available in system. Please configure your signature password and try again.";
        public const string ERROR_NURSEFORMS_SIGN_PASSWORD_EXPIRY = "Your signature password has been expired. Please reset your signature password and try again.";
        public const string ERROR_NURSEFORMS_SIGN_PASSWORD_ATTEMPT_EXHAUSTED = "You have entered an incorrect signature password more than the allowed number of times. Please reset your signature password and try again.";
        public const string ERROR_NURSEFORMS_SIGN_PASSWORD_INCORRECT = "You have entered an incorrect signature password. Please enter the correct signature password";

        //DateTime format
        public const string DATE_FORMAT = "dd/MM/yyyy";
        /// <summary>
        /// Gives a 17-digit stamp down to milliseconds; since each field is zero-padded and ordered
        /// from year to millisecond, sorting these stamps as text also sorts them in time order.
        /// </summary>
        public const string TIMESTAMP_FORMAT = "yyyyMMddHHmmssfff";
        /// <summary>
        /// HH is the 24-hour clock, so half past two in the afternoon is written as 14:30.
        /// </summary>
        public const string DATETIME_FORMAT = "dd/MM/yyyy HH:mm";

        //Response status
        public const string SuccesStatus = "0";
        public const string SuccesMessage = "success";
        public const string ErrorStatus = "1";
        public const string ErrorMessage = "error";

        //Time format
        public const string DefaultTimeFormat = "00:00";

        //Bit format
        public const string DefaultBitFormat = "false";
        /// <summary>
        /// "True" and "False" are the strings that bool.ToString returns.
        /// </summary>
        public const string True = "True";
        public const string False = "False";

        //Roles
        public const string HCP = "HCP";
        public const string ANAAdmin = "ANA Administration";
        public const string Trust = "Trust";

        //Patient Type
        public const string NonRegPatient = "Non-Registered Patient";
        public const string Patient = "Patient";
        public const string RegPatient = "Registered Patient";
        public const string PreRegPatient = "Pre-Registered Patient";

        //ContentType

        public const string JSONContentType = "application/json";
    }
}
