using System;
using System.Text;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// Base of the data providers. Encrypts and decrypts the protected columns through
    /// EncryptionHelper, with one key and salt pair per kind of data, read from appSettings
    /// (the salt is taken as UTF-8 bytes and must be at least 8 bytes long). Null or empty text is
    /// returned unchanged, as the columns are nullable.
    /// </summary>
    public abstract class DataProviderBase
    {
        public static string EncryptUserData(string text)
        {
            return Encrypt(text, "UserDataEncryptionKey", "UserDataEncryptionSalt");
        }

        public static string DecryptUserData(string text)
        {
            return Decrypt(text, "UserDataEncryptionKey", "UserDataEncryptionSalt");
        }

        public static string EncryptPatientData(string text)
        {
            return Encrypt(text, "PatientDataEncryptionKey", "PatientDataEncryptionSalt");
        }

        public static string DecryptPatientData(string text)
        {
            return Decrypt(text, "PatientDataEncryptionKey", "PatientDataEncryptionSalt");
        }

        public static string EncryptPatientAddressData(string text)
        {
            return Encrypt(text, "PatientAddressDataEncryptionKey", "PatientAddressDataEncryptionSalt");
        }

        public static string DecryptPatientAddressData(string text)
        {
            return Decrypt(text, "PatientAddressDataEncryptionKey", "PatientAddressDataEncryptionSalt");
        }

        /// <summary>
        /// Tube type and diagnosis category names are saved as typed, so a value that is not cipher
        /// text of this key (it fails to decrypt, or does not encrypt back to itself) comes back as stored.
        /// </summary>
        public static string DecryptPatientClinicalMasterData(string text)
        {
            try
            {
                string plain = Decrypt(text, "PatientClinicalMasterDataEncryptionKey", "PatientClinicalMasterDataEncryptionSalt");
                if (Encrypt(plain, "PatientClinicalMasterDataEncryptionKey", "PatientClinicalMasterDataEncryptionSalt") == text)
                    return plain;
            }
            catch (Exception)
            {
            }
            return text;
        }

        public static string EncryptAutoCacheData(string text)
        {
            return Encrypt(text, "AutoCacheDataEncryptionKey", "AutoCacheDataEncryptionSalt");
        }

        public static string DecryptAutoCacheData(string text)
        {
            return Decrypt(text, "AutoCacheDataEncryptionKey", "AutoCacheDataEncryptionSalt");
        }

        private static string Encrypt(string text, string keySetting, string saltSetting)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return EncryptionHelper.Encrypt(text, ConfigurationHelper.GetConfigrationValue(keySetting),
                Encoding.UTF8.GetBytes(ConfigurationHelper.GetConfigrationValue(saltSetting)));
        }

        private static string Decrypt(string text, string keySetting, string saltSetting)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return EncryptionHelper.Decrypt(text, ConfigurationHelper.GetConfigrationValue(keySetting),
                Encoding.UTF8.GetBytes(ConfigurationHelper.GetConfigrationValue(saltSetting)));
        }
    }
}
