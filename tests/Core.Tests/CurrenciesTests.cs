/*
 * Round-trips one currency against the shared database. Insert gives it an ID, and both the lookup
 * by code and the full list return it. A name and fraction-rate change made on the copy loaded by
 * code is then read back by code. The currency code is the fixed TST.
 */
using CoreComponents.MiberaSecurityIntegration;
using Organizations.BLL;
using Xunit;

namespace Core.Tests
{
    public class CurrenciesTests
    {
        [Fact]
        public void AddedCurrencyIsReadBackListedAndUpdated()
        {
            CURRENCIES currency = new CURRENCIES("TST", "Test dollar", "Dollar", "T$", "cent", "cent", "c", 100, 2, "#,##0.00", "#,##0.00", null);
            currency.Insert();
            Assert.True(currency.ID > 0);

            CURRENCIES loaded = Companies.getCurrenciessByCode("TST");
            Assert.Equal("Test dollar", loaded.NAME);
            Assert.Equal(2, loaded.DECIMAL_PLACES);
            Assert.Contains(Companies.getCurrencies(), c => c.CODE == "TST" && c.ID == currency.ID);

            loaded.NAME = "Test dollar (new)";
            loaded.FRACTION_RATE = 0.01m;
            loaded.Update();
            Assert.Equal("Test dollar (new)", Companies.getCurrenciessByCode("TST").NAME);
            Assert.Equal(0.01m, Companies.getCurrenciessByCode("TST").FRACTION_RATE);
        }
    }
}
