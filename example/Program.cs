using System;
using CoreComponents.MiberaSecurityIntegration;
using Organizations.BLL;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            CURRENCIES currency = new CURRENCIES("EUR", "Euro", "Euro", "€", "cent", "cent", "c", 100, 2, "#,##0.00", "#,##0.00", null);
            currency.Insert();
            Console.WriteLine("Added currency " + currency.CODE + " with id " + currency.ID);
            foreach (CURRENCIES item in Companies.getCurrencies())
            {
                Console.WriteLine("Currency: " + item.CODE + " " + item.NAME + " " + item.SIGN);
            }
        }
    }
}
