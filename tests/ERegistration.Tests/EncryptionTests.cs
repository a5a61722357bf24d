/*
 * Checks the EncryptionHelper round trip: text encrypted with a key and salt differs from the
 * plain text and decrypts back unchanged with the same pair, while decrypting with another key
 * throws CryptographicException.
 */
using System.Security.Cryptography;
using System.Text;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using Xunit;

namespace ERegistration.Tests
{
    public class EncryptionTests
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("test-salt-value");

        [Fact]
        public void EncryptThenDecryptWithTheSameKeyGivesTheText()
        {
            string cipher = EncryptionHelper.Encrypt("Jane Smith", "key-one", Salt);

            Assert.NotEqual("Jane Smith", cipher);
            Assert.Equal("Jane Smith", EncryptionHelper.Decrypt(cipher, "key-one", Salt));
        }

        [Fact]
        public void DecryptWithAnotherKeyFails()
        {
            string cipher = EncryptionHelper.Encrypt("Jane Smith", "key-one", Salt);

            Assert.Throws<CryptographicException>(() => EncryptionHelper.Decrypt(cipher, "key-two", Salt));
        }
    }
}
