using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using Xunit;

namespace ERegistration.Tests
{
    /// <summary>The stored procedure chain through the data layer: save, search, get, duplicate, delete.</summary>
    public class AddressTypeProviderTests
    {
        public AddressTypeProviderTests()
        {
            TestHost.NewContext();
        }

        private static AddressType NewAddressType(string description, string shortcode)
        {
            return new AddressType { AddressTypeDescription = description, AddressTypeShortcode = shortcode, IsActive = true };
        }

        [Fact]
        public void SavedAddressTypesAreFoundGotAndDeleted()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            AddressType home = NewAddressType("Home " + suffix, "H" + suffix);
            AddressType work = NewAddressType("Work " + suffix, "W" + suffix);

            Assert.Equal(ResponseCode.Success, LookupDataProvider.AddressTypeSave(home, null));
            Assert.Equal(ResponseCode.Success, LookupDataProvider.AddressTypeSave(work, null));
            Assert.False(string.IsNullOrEmpty(home.AddressTypeId));

            var all = LookupDataProvider.AddressTypeSearch(true);
            Assert.Contains(home.AddressTypeId, all.Keys);
            Assert.Contains(work.AddressTypeId, all.Keys);
            Assert.Equal("Work " + suffix, LookupDataProvider.AddressTypeGet(work.AddressTypeId).AddressTypeDescription);

            AddressType again = NewAddressType("Home " + suffix, "X" + suffix);
            Assert.Equal(ResponseCode.Duplicate, LookupDataProvider.AddressTypeSave(again, null));
            Assert.True(string.IsNullOrEmpty(again.AddressTypeId));

            LookupDataProvider.AddressTypeDelete(home.AddressTypeId, Guid.NewGuid().ToString());
            Assert.DoesNotContain(home.AddressTypeId, LookupDataProvider.AddressTypeSearch(null).Keys);
            Assert.Null(LookupDataProvider.AddressTypeGet(home.AddressTypeId));
        }
    }
}
